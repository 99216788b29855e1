// Stand-in for the Unity engine's player loop: Frame() runs Start, Update, coroutines, the 2D
// physics step and the frame's destroys; Load builds a scene through its builder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    public const float FrameTime = 1f / 60f;
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Object> doomed = new List<Object>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    private static bool building;

    // The scene's objects; a prefab stays out of them until it is copied.
    public static IEnumerable<GameObject> Objects => objects;

    public static void Frame()
    {
        Time.deltaTime = FrameTime * Time.timeScale;
        Time.time += Time.deltaTime;
        Time.unscaledTime += FrameTime;
        Time.frameCount++;
        // Unity also calls OnEnable right after Awake, but this stub only ever calls Awake and
        // Start.
        foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.awoken && !b.started))
        {
            behaviour.started = true;
            if (Call(behaviour, "Start") is System.Collections.IEnumerator routine)
            {
                behaviour.StartCoroutine(routine);
            }
        }
        foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.started))
        {
            Call(behaviour, "Update");
        }
        foreach (Coroutine coroutine in coroutines.ToList())
        {
            bool alive = coroutine.owner != null && coroutine.owner.gameObject.activeInHierarchy;
            if (!alive || coroutine.Ready && !coroutine.Step())
            {
                coroutines.Remove(coroutine);
            }
        }
        // This stub steps physics once per frame, after Update and coroutines. Unity steps it on
        // its fixed timestep before Update.
        Physics();
        Input.pressed.Clear();
        while (doomed.Count > 0)
        {
            Object target = doomed[0];
            doomed.RemoveAt(0);
            Kill(target);
        }
    }

    // Marks an object and its children as a prefab, that only its copies bring to life.
    public static GameObject Prefab(GameObject root)
    {
        root.asset = true;
        objects.Remove(root);
        foreach (Transform child in root.transform)
        {
            Prefab(child.gameObject);
        }
        return root;
    }

    // Destroys every object, kept ones too, and clears the frame state: a new start.
    public static void Reset()
    {
        foreach (GameObject gameObject in objects.ToList())
        {
            Kill(gameObject);
        }
        doomed.Clear();
        coroutines.Clear();
        touching.Clear();
        Input.pressed.Clear();
        Time.time = Time.unscaledTime = 0f;
        Time.frameCount = 0;
    }

    public static object Call(object target, string method, params object[] args)
    {
        MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return info?.Invoke(target, args);
    }

    public static IEnumerable<FieldInfo> Fields(Type type)
    {
        for (; type != null && type != typeof(object); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                yield return field;
            }
        }
    }

    internal static void Load(string sceneName)
    {
        foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
        {
            Kill(gameObject);
        }
        building = true;
        SceneManager.Builders[sceneName]();
        building = false;
        foreach (GameObject gameObject in objects.ToList())
        {
            Wake(gameObject);
        }
    }

    // Serialized fields of serializable classes, lists and arrays are never null.
    internal static void Init(object target)
    {
        foreach (FieldInfo field in Fields(target.GetType()).Where(f => f.GetValue(target) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField)))))
        {
            Type type = field.FieldType;
            if (type.IsArray)
            {
                field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
            }
            else if (type == typeof(string))
            {
                field.SetValue(target, "");
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) || type.IsSerializable && !type.IsSubclassOf(typeof(Object)))
            {
                field.SetValue(target, Activator.CreateInstance(type));
            }
        }
    }

    // Awakes the behaviours of an active scene object and its active children, once each.
    internal static void Wake(GameObject gameObject)
    {
        if (building || gameObject.asset || gameObject.destroyed || !gameObject.activeInHierarchy)
        {
            return;
        }
        foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
        {
            behaviour.awoken = true;
            Call(behaviour, "Awake");
        }
        foreach (Transform child in gameObject.transform)
        {
            Wake(child.gameObject);
        }
    }

    internal static T Copy<T>(T original, Transform parent, Vector3? position) where T : Object
    {
        Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
        GameObject root = CopyTree((original as GameObject) ?? ((Component)(Object)original).gameObject, copies);
        root.name += "(Clone)";
        root.transform.position = position ?? root.transform.position;
        root.transform.SetParent(parent);
        foreach (Component component in copies.Values.OfType<Component>())
        {
            foreach (FieldInfo field in Fields(component.GetType()))
            {
                object value = field.GetValue(component);
                if (value is Object reference && copies.TryGetValue(reference, out Object copy))
                {
                    field.SetValue(component, copy);
                }
                else if (value is UnityEvent unityEvent)
                {
                    field.SetValue(component, unityEvent.Copy(copies));
                }
            }
        }
        Wake(root);
        return (T)copies[original];
    }

    private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies)
    {
        GameObject copy = (GameObject)original.Clone();
        copies[original] = copy;
        copy.asset = copy.kept = false;
        copy.components = original.components.Select(c => (Component)(copies[c] = c.Clone())).ToList();
        foreach (MonoBehaviour behaviour in copy.components.OfType<MonoBehaviour>())
        {
            behaviour.awoken = behaviour.started = false;
        }
        copy.transform = (Transform)copies[original.transform];
        copy.transform.children = new List<Transform>();
        objects.Add(copy);
        foreach (Transform child in original.transform.children)
        {
            CopyTree(child.gameObject, copies).transform.SetParent(copy.transform);
        }
        return copy;
    }

    private static void Kill(Object target)
    {
        GameObject gameObject = target as GameObject;
        if (target.destroyed)
        {
            return;
        }
        if (gameObject == null)
        {
            Call(target, "OnDestroy");
            ((Component)target).gameObject.components.Remove((Component)target);
            target.destroyed = true;
            return;
        }
        foreach (Transform child in gameObject.transform)
        {
            Kill(child.gameObject);
        }
        foreach (Component component in gameObject.components.ToList())
        {
            Kill(component);
        }
        gameObject.transform.SetParent(null);
        gameObject.destroyed = true;
        objects.Remove(gameObject);
    }

    private static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy && !doomed.Contains(o)).SelectMany(o => o.components.OfType<T>()).ToList();

    private static void Physics()
    {
        foreach (Rigidbody2D body in Live<Rigidbody2D>())
        {
            body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
            body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
        }
        // Unity sends trigger and collision messages only when a Rigidbody2D is involved. This
        // stub sends them for any pair of live colliders.
        touching.RemoveWhere(pair => pair.Item1 == null || pair.Item2 == null);
        List<BoxCollider2D> colliders = Live<BoxCollider2D>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                BoxCollider2D a = colliders[i], b = colliders[j];
                if (!Overlap(a, b))
                {
                    // Pairs that separate are forgotten without a message. Unity would send
                    // OnTriggerExit2D or OnCollisionExit2D here.
                    touching.Remove((a, b));
                }
                else if (touching.Add((a, b)))
                {
                    bool trigger = a.isTrigger || b.isTrigger;
                    string message = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
                    Send(a.gameObject, message, trigger ? (object)b : new Collision2D { gameObject = b.gameObject });
                    Send(b.gameObject, message, trigger ? (object)a : new Collision2D { gameObject = a.gameObject });
                }
            }
        }
    }

    private static bool Overlap(BoxCollider2D a, BoxCollider2D b)
    {
        Vector3 distance = a.transform.position - b.transform.position;
        // Only the transform positions and the size are compared. Unity also applies the collider
        // offset and the object's scale.
        return Math.Abs(distance.x) < (a.size.x + b.size.x) / 2f && Math.Abs(distance.y) < (a.size.y + b.size.y) / 2f;
    }

    private static void Send(GameObject gameObject, string message, object argument)
    {
        foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
        {
            Call(behaviour, message, argument);
        }
    }
}
