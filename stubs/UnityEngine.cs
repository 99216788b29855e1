// Stand-in for the Unity engine (UnityEngine): only the members that src/ calls; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine;

#pragma warning disable CS0660, CS0661
public class Object
{
    public virtual string name { get; set; }
    internal bool destroyed;

    public static bool operator ==(Object a, Object b) => a is null || b is null ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    private static bool IsNull(Object o) => o is null || o.destroyed;

    public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Copy(original, parent, null);
    /// <summary>
    /// This stub drops the rotation, so only the position reaches the copy; Unity applies both.
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Copy(original, null, position);
    public static void Destroy(Object obj) => Engine.doomed.Add(obj);
    public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).kept = true;
    internal Object Clone() => (Object)MemberwiseClone();
}
#pragma warning restore CS0660, CS0661

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new List<Component>();
    internal bool active = true, asset, kept;

    public GameObject(string name = "GameObject", params Type[] types)
    {
        this.name = name;
        transform = (Transform)Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
        Engine.objects.Add(this);
        foreach (Type type in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
        {
            AddComponent(type);
        }
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public bool CompareTag(string tag) => this.tag == tag;

    public void SetActive(bool value)
    {
        active = value;
        Engine.Wake(this);
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public T GetComponentInChildren<T>()
    {
        if (!activeInHierarchy)
        {
            return default;
        }
        T found = GetComponent<T>();
        foreach (Transform child in transform.children)
        {
            if (found != null)
            {
                break;
            }
            found = child.gameObject.GetComponentInChildren<T>();
        }
        return found;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        Component component = Attach((Component)Activator.CreateInstance(type));
        Engine.Init(component);
        Engine.Wake(this);
        return component;
    }

    private Component Attach(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine coroutine = new Coroutine { owner = this, routine = routine };
        if (coroutine.Step())
        {
            Engine.coroutines.Add(coroutine);
        }
        return coroutine;
    }

    public void StopCoroutine(Coroutine coroutine) => Engine.coroutines.Remove(coroutine);
}

public class Transform : Component, IEnumerable
{
    /// <summary>
    /// position is a plain field here: unlike Unity's world position, it is not derived from the
    /// parent, so moving a parent leaves its children where they were.
    /// </summary>
    public Vector3 position, localEulerAngles, localScale = Vector3.one;
    internal Transform parentTransform;
    internal List<Transform> children = new List<Transform>();

    public Transform parent { get => parentTransform; set => SetParent(value); }
    /// <summary>
    /// Matches direct children by exact name only; Unity's Find also follows a path such as "a/b".
    /// </summary>
    public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

    public void SetParent(Transform parent)
    {
        parentTransform?.children.Remove(this);
        parentTransform = parent;
        parent?.children.Add(this);
    }
}

public class RectTransform : Transform
{
    public Vector2 anchoredPosition;
    public Rect rect;
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject, new()
    {
        T instance = new T();
        Engine.Init(instance);
        return instance;
    }
}

public class Sprite : Object
{
}

public class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    private float resumeAt;
    private int frame;

    internal bool Ready => Time.frameCount > frame && Time.time >= resumeAt;

    internal bool Step()
    {
        if (!routine.MoveNext())
        {
            return false;
        }
        frame = Time.frameCount;
        resumeAt = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f);
        return true;
    }
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Rigidbody2D : Component
{
    public float mass = 1f, gravityScale = 1f;
    public Vector2 velocity;

    // One physics step (0.02 s) of the force.
    public void AddForce(Vector2 force) => velocity += force * (0.02f / mass);
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1f, 1f);
}

public class Collision2D
{
    public GameObject gameObject;
}

public class Animator : Component
{
    public int layerCount = 1;
    public readonly HashSet<string> triggers = new HashSet<string>();
    public readonly Dictionary<string, int> integers = new Dictionary<string, int>();
    public readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

    public void SetTrigger(string name) => triggers.Add(name);
    public void SetInteger(string name, int value) => integers[name] = value;
    public void SetLayerWeight(int layer, float weight) => layerWeights[layer] = weight;
}

public class ParticleSystem : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 up => new Vector2(0f, 1f);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 one => new Vector3(1f, 1f, 1f);
    public static Vector3 left => new Vector3(-1f, 0f, 0f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
    public static Quaternion identity => new Quaternion();
}

public struct Color
{
    public float r, g, b, a;
    public static Color white => new Color { r = 1f, g = 1f, b = 1f, a = 1f };
}

public struct Rect
{
    public float x, y, width, height;
}

public static class Mathf
{
    public static float Sin(float f) => MathF.Sin(f);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    public static float Repeat(float t, float length) => Math.Clamp(t - MathF.Floor(t / length) * length, 0f, length);

    // Smooth noise, 0 to 1, from two sine waves.
    public static float PerlinNoise(float x, float y) => 0.5f + 0.25f * (MathF.Sin(x * 1.7f + y * 0.9f) + MathF.Sin(x * 0.6f - y * 2.3f));
}

public static class Time
{
    public static float time, deltaTime, unscaledTime, timeScale = 1f;
    public static int frameCount;
}

public enum KeyCode
{
    Alpha1, Alpha2, Alpha3, Alpha4
}

public static class Input
{
    internal static readonly HashSet<string> pressed = new HashSet<string>();

    // Stand-in only: the key or button ("Jump", "Alpha1") is down during the next frame.
    public static void Press(string key) => pressed.Add(key);
    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
}

public static class Random
{
    private static readonly System.Random random = new System.Random();
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    /// <summary>
    /// The upper bound is never returned here, since NextDouble stays below 1, whereas Unity's
    /// float Range can return max.
    /// </summary>
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Debug
{
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
}

public static class PlayerPrefs
{
    /// <summary>
    /// The values live in a JSON file in the working directory and reach it only through Save;
    /// Unity keeps PlayerPrefs in a platform store.
    /// </summary>
    private const string FileName = "PlayerPrefs.json";
    private static Dictionary<string, string> values;

    private static Dictionary<string, string> Values => values ??= System.IO.File.Exists(FileName)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(FileName))
        : new Dictionary<string, string>();

    public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out string value) ? float.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
    public static string GetString(string key, string defaultValue = "") => Values.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => Values[key] = value.ToString();
    public static void SetFloat(string key, float value) => Values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    public static void SetString(string key, string value) => Values[key] = value;
    public static void DeleteAll() => Values.Clear();
    public static void Save() => System.IO.File.WriteAllText(FileName, JsonSerializer.Serialize(Values));
}

public static class JsonUtility
{
    /// <summary>
    /// System.Text.Json here writes public fields and public properties but not private
    /// [SerializeField] fields, whereas Unity's JsonUtility writes those fields and skips
    /// properties.
    /// </summary>
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
}

public class SerializeField : Attribute
{
}

public class HideInInspector : Attribute
{
}

public class ExecuteInEditMode : Attribute
{
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public class SpaceAttribute : Attribute
{
    public SpaceAttribute(float height) { }
}

public class CreateAssetMenuAttribute : Attribute
{
    public string fileName;
}
