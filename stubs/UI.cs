// Stand-in for Unity's UI, events, scene loading and TextMeshPro; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => calls.ToList().ForEach(call => call());

        // A copied object's event calls the copies of the objects that the original called.
        internal UnityEvent Copy(Dictionary<Object, Object> copies)
        {
            return new UnityEvent
            {
                calls = calls.Select(c => c.Target is Object target && copies.TryGetValue(target, out Object copy)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), copy, c.Method)
                    : c).ToList()
            };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The stand-in for scene files: a builder for each scene.
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}

// Sets a [SerializeField] field by name, as the inspector does.
public static class Inspector
{
    public static T Set<T>(this T target, string field, object value)
    {
        Engine.Fields(target.GetType()).First(f => f.Name == field).SetValue(target, value);
        return target;
    }
}
