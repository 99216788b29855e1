/*
 * Base class for the tests: each new test object resets the engine, wipes PlayerPrefs, registers
 * the scene builders and opens the main menu. Its helpers then find objects by name, press buttons
 * and keys, place food and let frames pass. Tests run one at a time because Engine, Time, Input
 * and PlayerPrefs hold static, shared state.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts anew in the menu, with the scenes and data that the start builds.
public abstract class SceneTest
{
    protected SceneTest()
    {
        // Prefs are cleared and builders registered before the menu loads, so the menu starts from
        // empty prefs.
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
    }

    protected static Achievements Achievement(string id) => AchievementManager.Instance.achievements.Find(a => a.ID == id);
    /// <summary>
    /// Returns the first object with that name, or null; Find&lt;T&gt; then throws for a name that
    /// isn't there.
    /// </summary>
    protected static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
    protected static T Find<T>(string name) => Find(name).GetComponent<T>();
    protected static string Text(string name) => Find<TextMeshProUGUI>(name).text;
    /// <summary>
    /// Reads activeSelf, so a child of an inactive parent still counts as active.
    /// </summary>
    protected static bool Active(params string[] names) => names.All(name => Find(name).activeSelf);
    /// <summary>
    /// Invokes each onClick at once and in order, ignoring interactable.
    /// </summary>
    protected static void Click(params string[] buttons) => buttons.ToList().ForEach(button => Find<Button>(button).onClick.Invoke());

    protected static void Wait(float seconds)
    {
        // Runs whole frames until the time is covered, so a span that isn't a multiple of
        // Engine.FrameTime gets one extra frame.
        for (float t = 0f; t < seconds; t += Engine.FrameTime)
        {
            Engine.Frame();
        }
    }

    protected static void StartGame()
    {
        SceneManager.LoadScene("Game");
        Engine.Frame();
    }

    // Copies of the food's prefab on the player, as the spawner would put them in its way.
    protected static void Eat(string food, int count = 1)
    {
        // One frame per copy, so each food is dealt with before the next appears on the player.
        for (int i = 0; i < count; i++)
        {
            Object.Instantiate(Scenes.Foods.Find(f => f.foodName == food).foodModel, Player.Instance.transform.position, Quaternion.identity);
            Engine.Frame();
        }
    }

    protected static void Key(string key)
    {
        Input.Press(key);
        Engine.Frame();
    }
}
