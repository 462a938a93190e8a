// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts,
// the example and the tests call. Engine plays the host's part (frames, contacts, input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        /// <summary>
        /// Copies only the root object's components, as shallow member-wise clones that share any
        /// objects they reference. Children are not copied, unlike Unity, which clones the whole
        /// hierarchy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in original.components.Skip(1)) copy.Attach((Component)c.MemberwiseClone());
            return copy;
        }

        /// <summary>
        /// With no delay the object is destroyed at once, unlike Unity, which defers destruction
        /// until after the current frame's updates.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0)
        {
            if (t > 0) Engine.timed.Add((obj, Time.time + t));
            else obj.Kill();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            return Attach((Component)Activator.CreateInstance(type));
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            // The name is copied once here, so renaming the GameObject later leaves its
            // components' names unchanged, unlike Unity, where they share one name.
            c.name = name;
            c.awoken = c.started = false;
            components.Add(c);
            if (activeInHierarchy) Engine.Alive(c, true);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal IEnumerable<T> InChildren<T>(bool includeInactive) => includeInactive || activeInHierarchy
            ? components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.InChildren<T>(includeInactive)))
            : Enumerable.Empty<T>();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Changed(value);
        }

        private void Changed(bool alive)
        {
            foreach (Component c in components.ToArray()) Engine.Alive(c, alive);
            foreach (Transform t in transform.children.ToArray())
                if (t.gameObject.activeSelf) t.gameObject.Changed(alive);
        }

        internal void Kill()
        {
            if (destroyed) return;
            SetActive(false);
            foreach (Transform t in transform.children.ToArray()) t.gameObject.Kill();
            foreach (Component c in components)
            {
                // OnDestroy goes to every component, even ones never awoken, unlike Unity, which
                // calls it only on objects that were once active.
                Engine.Send(c, "OnDestroy");
                c.destroyed = true;
            }
            destroyed = true;
            transform.parent?.children.Remove(transform);
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.InChildren<T>(false).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.InChildren<T>(includeInactive).ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return default;
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs to the first yield at once, then one step after each FixedUpdate.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // The yielded value is ignored, unlike Unity, where it decides when the routine
            // resumes; no Coroutine handle is returned.
            if (routine.MoveNext()) Engine.routines.Add((this, routine));
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform root => parent == null ? this : parent.root;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = pos;
            rotation = rot;
        }

        public Vector3 InverseTransformPoint(Vector3 point) => InverseTransformVector(point - position);
        public Vector3 InverseTransformVector(Vector3 vector) => Quaternion.Inverse(rotation) * vector;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0), up = new Vector3(0, 1, 0),
            right = new Vector3(1, 0, 0), forward = new Vector3(0, 0, 1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => ((N.Vector3)this).Length();
        /// <summary>
        /// A zero vector gives NaN components here, unlike Unity, which returns Vector3.zero for
        /// vectors too short to normalize.
        /// </summary>
        public Vector3 normalized => N.Vector3.Normalize(this);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>`new Quaternion()` stays all zeros, as in Unity; the sums are System.Numerics'.</summary>
    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = N.Quaternion.Identity;
        private const float Deg2Rad = MathF.PI / 180;

        public static Quaternion operator *(Quaternion a, Quaternion b) => (N.Quaternion)a * (N.Quaternion)b;
        public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);
        public static Quaternion AngleAxis(float angle, Vector3 axis) => N.Quaternion.CreateFromAxisAngle(axis.normalized, angle * Deg2Rad);
        public static Quaternion Euler(Vector3 e) => N.Quaternion.CreateFromYawPitchRoll(e.y * Deg2Rad, e.x * Deg2Rad, e.z * Deg2Rad);
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Lerp(a, b, Math.Clamp(t, 0, 1));
        public static Quaternion Inverse(Quaternion q) => N.Quaternion.Inverse(q);

        public static Quaternion LookRotation(Vector3 forward)
        {
            N.Vector3 z = forward.normalized, x = N.Vector3.Normalize(N.Vector3.Cross(Vector3.up, z)), y = N.Vector3.Cross(z, x);
            return N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1));
        }

        public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
        public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }
    }

    /// <summary>There are no meshes: whoever builds the scene sets the bounds.</summary>
    public class Renderer : Component { public Bounds bounds; }

    public class Collider : Component { }

    public class Sprite : Object { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only a flag: no particles are emitted and no child systems start, unlike Unity's Play,
        /// which by default plays children too.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class WaitForFixedUpdate { }

    public enum KeyCode { Backslash }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// Always the fixed step, in Update as well, unlike Unity, where deltaTime in Update is the
        /// real frame time.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
    }

    /// <summary>Kept in a file, read and written on every call, so the values survive a restart.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        private static Dictionary<string, int> Load() => File.Exists(FileName)
            ? File.ReadLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Load().TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> all = Load();
            all[key] = value;
            File.WriteAllLines(FileName, all.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() => File.Delete(FileName);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 320 by 180 and writable, where Unity reports the real window size read-only.
        /// </summary>
        public static int width = 320, height = 180;
    }

    public static class Application
    {
        /// <summary>There is no renderer: writes a blank PNG of the screen size times superSize.</summary>
        public static void CaptureScreenshot(string filename, int superSize) =>
            File.WriteAllBytes(filename, BigGustave.PngBuilder.Create(Screen.width * superSize, Screen.height * superSize, false).Save());
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class SerializeField : Attribute { }

    public class ExecuteInEditMode : Attribute { }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    /// <summary>
    /// The host's part, what the Unity player does: runs frames, calls the messages by name, and
    /// takes the contacts and keys that the caller reports (there is no physics and no keyboard).
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<(GameObject obj, float at)> timed = new List<(GameObject, float)>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

        private static IEnumerable<Component> Live() =>
            objects.SelectMany(o => o.components).ToArray().Where(c => c.gameObject.activeInHierarchy);

        /// <summary>
        /// Each frame runs exactly one FixedUpdate before Update, unlike Unity, where the number of
        /// fixed steps per frame varies with elapsed real time.
        /// </summary>
        public static void Tick(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                (keys, pressed) = (pressed, new HashSet<KeyCode>());
                foreach (Component c in Live().Where(c => !c.started))
                {
                    c.started = true;
                    Send(c, "Start");
                }
                foreach (Component c in Live()) Send(c, "FixedUpdate");
                foreach (var r in routines.ToArray())
                    if (!r.routine.MoveNext()) routines.Remove(r);
                foreach (Component c in Live()) Send(c, "Update");
                Time.time += Time.fixedDeltaTime;
                foreach (var d in timed.Where(d => d.at <= Time.time).ToArray())
                {
                    timed.Remove(d);
                    d.obj.Kill();
                }
            }
        }

        internal static void Send(Component c, string message, params object[] args) =>
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void Alive(Component c, bool alive)
        {
            if (alive && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            Send(c, alive ? "OnEnable" : "OnDisable");
            if (!alive) routines.RemoveAll(r => r.owner == c);
        }

        public static void TriggerEnter(GameObject trigger, Collider other)
        {
            if (trigger.activeInHierarchy)
                foreach (Component c in trigger.components.ToArray()) Send(c, "OnTriggerEnter", other);
        }

        public static void PressKey(KeyCode key) => pressed.Add(key);

        public static void Set(Object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        public static void Clear()
        {
            foreach (GameObject o in objects.ToArray()) o.Kill();
            routines.Clear();
            timed.Clear();
            pressed.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour { }

    public class Text : MonoBehaviour { public string text; }

    public class Button : MonoBehaviour
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action _listeners;
            public void AddListener(Action call) => _listeners += call;
            public void Invoke() => _listeners?.Invoke();
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// There is no navmesh: steers in a straight line to the destination, and leaves moving the
    /// transform to the character.
    /// </summary>
    public class NavMeshAgent : Component
    {
        public bool updateRotation = true, updatePosition = true;
        public float speed = 3.5f, stoppingDistance;
        private Vector3 _destination;

        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            return true;
        }

        public Vector3 desiredVelocity
        {
            get
            {
                Vector3 way = _destination - transform.position;
                return way.magnitude <= stoppingDistance ? Vector3.zero : way.normalized * speed;
            }
        }
    }
}
