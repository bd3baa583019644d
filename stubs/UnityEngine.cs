// Stand-in for the Unity engine (UnityEngine): a plain working replacement of only the members the
// game's scripts call, so that they run outside Unity. Not Unity's code; Engine.cs drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        /// <summary>
        /// Clones the whole hierarchy with its components and public fields; references into the cloned
        /// hierarchy point at the clones. The clone keeps the original's active flag.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            // Any Object that is neither a Component nor a GameObject fails this cast with
            // InvalidCastException, unlike Unity, which also clones other objects such as assets.
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            GameObject clone = CloneTree(source, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            clone.name = source.name + "(Clone)";
            Engine.Enable(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { activeSelf = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parentTransform = parent;
            parent?.children.Add(go.transform);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (var component in source.components.Where(x => !(x is Transform)))
                map[component] = go.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            foreach (var child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Only public instance fields are copied, so a clone's private fields keep what its
            // constructor set, unlike Unity, which also copies private fields marked
            // SerializeField.
            foreach (var field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                field.SetValue(to, Remap(field.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var clone)) return clone;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        /// <summary>Destroys a GameObject with its children, or removes one component.</summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            // Destruction happens at once, so the object compares equal to null right after the
            // call, while Unity delays it until the current frame's update loop ends.
            if (obj is GameObject go)
            {
                Engine.Disable(go);
                go.transform.parentTransform?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component component)
            {
                Engine.Disable(component);
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var component in go.components) component.destroyed = true;
            Engine.objects.Remove(go);
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get => activeSelfValue; internal set => activeSelfValue = value; }
        public bool activeInHierarchy => activeSelfValue && !destroyed &&
            (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (!was && activeInHierarchy) Engine.Enable(this);
            else if (was && !activeInHierarchy) Engine.Disable(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var component = Attach((Component)Activator.CreateInstance(type, true));
            if (component is MonoBehaviour behaviour) Engine.Wake(behaviour);
            return component;
        }

        /// <summary>Finds an active object by name, as Unity does.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Parent rotation and scale are ignored, since world position is only the sum of local
        /// positions up the chain, whereas Unity applies them.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Keeps the world position, as Unity's default does.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
            if (!was && gameObject.activeInHierarchy) Engine.Enable(gameObject);
            else if (was && !gameObject.activeInHierarchy) Engine.Disable(gameObject);
        }

        /// <summary>
        /// Angles are added to localEulerAngles one by one, while Unity composes the turn as a
        /// quaternion about the object's own axes, which gives other angles when more than one axis
        /// turns.
        /// </summary>
        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledCalled, started;

        /// <summary>Runs the routine at once up to its first yield, then on the frame loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time, repeat = repeatRate });

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color Lerp(Color from, Color to, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        /// <summary>Halves go to the even number, as in Unity.</summary>
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static float Ceil(float f) => (float)Math.Ceiling(f);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Clamp01(float t) => t < 0 ? 0 : t > 1 ? 1 : t;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        /// <summary>
        /// The seed goes to System.Random, so it yields a different sequence than Unity's generator
        /// does for the same seed.
        /// </summary>
        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>Upper bound excluded; reversed bounds give (max, min], so (-13, -22) gives -21..-13.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            return minInclusive < maxExclusive
                ? generator.Next(minInclusive, maxExclusive)
                : maxExclusive + 1 + generator.Next(minInclusive - maxExclusive);
        }

        /// <summary>Both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)(generator.Next(int.MaxValue) / (double)(int.MaxValue - 1)) * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Always reports LinuxPlayer whatever the host, while Unity reports the platform it
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>Saved values, kept in memory; a key never set reads 0.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        /// <summary>What the running scene offers under a path (the scene builder registers its prefabs).</summary>
        public static void Register(string path, Object prefab) => prefabs[path] = prefab;

        public static Object Load(string path) => prefabs.TryGetValue(path, out var prefab) ? prefab : null;

        /// <summary>Art and sound are not shipped: a blank placeholder named by its path.</summary>
        public static T Load<T>(string path) where T : Object, new() => Load(path) as T ?? new T { name = path };
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public string state;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Only the state name is stored. The layer and normalized time are ignored, and SetBool
        /// values never change the state as Unity's transitions would.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
        public void SetBool(string boolName, bool value) => bools[boolName] = value;
        public bool GetBool(string boolName) => bools.TryGetValue(boolName, out var v) && v;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        /// <summary>A clip never ends here: it plays until Stop.</summary>
        public bool isPlaying;
        public void Play() => isPlaying = true;
        /// <summary>
        /// The delay is ignored and playback starts at once, unlike Unity, which waits the given
        /// seconds.
        /// </summary>
        public void PlayDelayed(float delay) => Play();
        public void Stop() => isPlaying = false;
        /// <summary>A short sound over the clip: nothing stays playing.</summary>
        public void PlayOneShot(AudioClip oneShot) { }
    }
}
