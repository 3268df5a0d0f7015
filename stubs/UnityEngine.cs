// Stand-in for the engine (UnityEngine and UnityEngine.UI), written for this project: only the
// members that the scripts and the example call. Nothing is rendered and there is no physics: a
// scene of named objects, a frame loop (Engine.Frame) and coroutines on game time. Positions
// follow the hierarchy by translation only; each object keeps its own angles, which are not passed
// down to its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj);
        }

        /// <summary>
        /// The first one found on an object active in the hierarchy, enabled or not.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();

        /// <summary>
        /// Sees only objects active in the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>
        /// Calls the method of that name on every behaviour of this object, as the physics engine
        /// sends OnTriggerEnter.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// This object and its descendants, active ones only.
        /// </summary>
        public T GetComponentInChildren<T>() => Engine.Tree(transform).Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// This object and its ancestors.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var component = t.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 angles;

        public Vector3 localPosition { get; set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        /// <summary>
        /// Setting it keeps the world position.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                if (parentTransform == null)
                {
                    Engine.roots.Remove(gameObject);
                }
                else
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value == null)
                {
                    Engine.roots.Add(gameObject);
                }
                else
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>
        /// Each angle lies in 0..360.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;

        public void Rotate(float x, float y, float z)
        {
            localEulerAngles = angles + new Vector3(x, y, z);
        }

        /// <summary>
        /// Pitches and yaws this object to face the target, with no roll.
        /// </summary>
        public void LookAt(Transform target)
        {
            var d = target.position - position;
            var pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
            var yaw = Math.Atan2(d.x, d.z);
            localEulerAngles = new Vector3((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Runs to the first yield at once; the rest waits in game time.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(routine);
        }
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public static class Mathf
    {
        /// <summary>
        /// 1 for zero and above, -1 below.
        /// </summary>
        public static float Sign(float f) => f >= 0 ? 1 : -1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.log.Add(message?.ToString());
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        /// <summary>
        /// 0 for a key never set.
        /// </summary>
        public static int GetInt(string key) => values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Application
    {
        /// <summary>
        /// The build index of the scene last loaded, or -1 while none has been.
        /// </summary>
        public static int loadedLevel { get; internal set; } = -1;

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
        }
    }

    public static class Screen
    {
        public static int width { get; set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
    }

    /// <summary>
    /// The stand-in's own driver, in place of the engine's player loop; not a member of the engine.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        static readonly List<(IEnumerator routine, float resumeAt)> routines = new List<(IEnumerator, float)>();

        public static readonly List<string> log = new List<string>();
        public static float time { get; private set; }

        /// <summary>
        /// Empties the scene, as a new scene load would.
        /// </summary>
        public static void Reset()
        {
            roots.Clear();
            destroyed.Clear();
            routines.Clear();
            log.Clear();
            time = 0;
            Application.loadedLevel = -1;
        }

        /// <summary>
        /// One frame: Start on behaviours not yet started, Update on active and enabled ones, the
        /// coroutines whose wait has passed, then the destroys asked for.
        /// </summary>
        public static void Frame(float deltaTime, params Touch[] touches)
        {
            Input.touches = touches;
            time += deltaTime;
            var behaviours = Objects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started && b.isActiveAndEnabled))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.started && b.isActiveAndEnabled))
            {
                Call(behaviour, "Update");
            }
            foreach (var waiting in routines.Where(r => r.resumeAt <= time + 0.0001f).ToList())
            {
                routines.Remove(waiting);
                Run(waiting.routine);
            }
            foreach (var obj in destroyed)
            {
                if (obj is GameObject gameObject)
                {
                    gameObject.transform.parent = null;
                    roots.Remove(gameObject);
                }
                else if (obj is Component component)
                {
                    component.gameObject.components.Remove(component);
                }
            }
            destroyed.Clear();
        }

        internal static IEnumerable<GameObject> Objects() => roots.SelectMany(r => Tree(r.transform));

        internal static IEnumerable<GameObject> Tree(Transform t) => new[] { t.gameObject }.Concat(t.children.SelectMany(Tree));

        /// <summary>
        /// An exception thrown by a behaviour is logged, and the frame goes on.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string methodName, params object[] args)
        {
            var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        internal static void Run(IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        static void LogException(Exception e)
        {
            log.Add($"{e.GetType().Name} in {e.TargetSite?.DeclaringType?.Name}.{e.TargetSite?.Name}: {e.Message}");
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
    }
}
