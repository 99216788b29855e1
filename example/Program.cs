/*
 * Runs the game without a window. Main loads the main menu, then reads one command per line from
 * standard input and echoes it. Run picks each command's case from its first word and word count,
 * and most cases advance one frame. Objects are named by slash paths built from Label, found by
 * Find and printed as a tree by Show. Play stops at "quit" or at the end of input, and saved
 * preferences are written once on the way out.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: plays the engine's part and runs the README's commands from standard input.
public static class Program
{
    public static void Main()
    {
        // Invariant culture makes float.TryParse and the formatted positions use '.', so "slide
        // Music/Slider 0.5" parses the same on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        // The first frame runs Start and Update on each behaviour the load woke, so the menu is
        // ready before the first command.
        Engine.Frame();
        Engine.Frame();
        string[] words = { };
        // words starts empty, so the first check sees null rather than "quit". The loop also ends
        // when ReadLine returns null at the end of input.
        while (words.FirstOrDefault() != "quit" && Console.ReadLine() is string line)
        {
            Console.WriteLine("> " + line);
            words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Run(words);
        }
        // This is reached only after a normal exit, so preferences set during play are saved here
        // once.
        PlayerPrefs.Save();
    }

    private static void Run(string[] words)
    {
        GameObject target = words.Length > 1 ? Find(words[1]) : null;
        // The key joins the first word and the word count: "click Play" gives "click 2", and an
        // empty line gives " 0" because a null first word joins as nothing.
        switch (words.FirstOrDefault() + " " + words.Length)
        {
            // An empty line or quit returns before the frame at the end, so time does not move.
            case " 0" or "quit 1":
                return;
            case "show 1":
                Roots().ToList().ForEach(root => Show(root, ""));
                return;
            case "show 2" when target != null:
                Show(target.transform, "");
                return;
            case "click 2" when target != null:
                // An inactive or non-interactable button is skipped silently, but the command
                // still falls through to advance a frame.
                if (target.activeInHierarchy && target.GetComponent<Button>() is Button { interactable: true } button)
                {
                    button.onClick.Invoke();
                }
                break;
            case "hover 2" or "leave 2" when target != null:
                // Every behaviour on the target is offered the pointer message. Engine.Call
                // returns null for those without that method, so they are simply passed over.
                target.GetComponents<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, words[0] == "hover" ? "OnPointerEnter" : "OnPointerExit", new PointerEventData()));
                break;
            case "slide 3" when target?.GetComponent<Slider>() != null && float.TryParse(words[2], out float value):
                target.GetComponent<Slider>().value = value;
                break;
            case "key 2":
                Input.Press(words[1]);
                break;
            case "wait 2" when float.TryParse(words[1], out float seconds):
                // Counting starts at one frame because the frame after the switch adds the last
                // one. For "wait 1" this runs about 59 frames here plus that one, which is about
                // one second at 60 frames a second.
                for (float time = Engine.FrameTime; time < seconds; time += Engine.FrameTime)
                {
                    Engine.Frame();
                }
                break;
            // The first behaviour with a public parameterless method of that name wins.
            // Engine.Call then invokes it by name.
            case "call 3" when target?.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(words[2], Type.EmptyTypes) != null) is MonoBehaviour behaviour:
                Engine.Call(behaviour, words[2]);
                break;
            case "spawn 2" when Player.Instance != null && Scenes.Foods.Find(f => f.foodName == words[1]) is FoodData food:
                // The food's prefab is copied at the player's position, the same way FoodSpawner
                // copies it at a random spot.
                UnityEngine.Object.Instantiate(food.foodModel, Player.Instance.transform.position, Quaternion.identity);
                break;
            default:
                Console.WriteLine("Unknown command, path, food or value: " + string.Join(" ", words));
                return;
        }
        // Each handled command except show ends with one frame, so destroys, Start calls and
        // collisions it caused are applied before the next command.
        Engine.Frame();
    }

    private static IEnumerable<Transform> Roots() => Engine.Objects.Where(o => o.transform.parent == null).Select(o => o.transform);

    // Siblings that share a name are told apart by their index: Name[1].
    private static string Label(Transform transform)
    {
        // Indexes count only same-named siblings, in child order. Two children called Menu become
        // Menu[0] and Menu[1], and a unique name stays bare.
        List<Transform> same = (transform.parent == null ? Roots() : transform.parent.Cast<Transform>()).Where(t => t.name == transform.name).ToList();
        return same.Count > 1 ? transform.name + "[" + same.IndexOf(transform) + "]" : transform.name;
    }

    private static GameObject Find(string path)
    {
        Transform found = null;
        foreach (string name in path.Split('/'))
        {
            // The first segment is matched among root objects and each later one among the
            // children of the last match. Any segment that matches nothing makes the whole path
            // give null.
            found = (found == null ? Roots() : found.Cast<Transform>()).FirstOrDefault(t => Label(t) == name);
            if (found == null)
            {
                return null;
            }
        }
        return found.gameObject;
    }

    private static void Show(Transform transform, string indent)
    {
        GameObject gameObject = transform.gameObject;
        Animator animator = gameObject.GetComponent<Animator>();
        // A line looks like "Play at 0,0 scale 1 button". "(off)" reflects activeSelf only, so
        // children of an inactive object are still listed without it.
        Console.WriteLine(indent + Label(transform) + (gameObject.activeSelf ? "" : " (off)")
            + $" at {transform.position.x:0.##},{transform.position.y:0.##} scale {transform.localScale.x:0.##}"
            + (gameObject.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text ? $" \"{text.text}\"" : "")
            + (gameObject.GetComponent<Image>()?.sprite is Sprite sprite ? " sprite " + sprite.name : "")
            + (gameObject.GetComponent<Button>() is Button button ? (button.interactable ? " button" : " button (can't press)") : "")
            + (gameObject.GetComponent<Slider>() is Slider slider ? " slider " + slider.value : "")
            + (animator == null ? "" : " triggers " + string.Join(",", animator.triggers) + string.Concat(animator.integers.Select(i => $" {i.Key} {i.Value}"))
                + string.Concat(animator.layerWeights.Where(w => w.Value > 0f).Select(w => " layer " + w.Key))));
        // Each level of depth adds two spaces of indent.
        foreach (Transform child in transform)
        {
            Show(child, indent + "  ");
        }
    }
}
