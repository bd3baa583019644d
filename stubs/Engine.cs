// Stand-in for the Unity player's frame loop (not Unity's code): lifecycle calls in Unity's order,
// coroutines, Invoke timers and scene loading, on a fixed simulated frame time so that runs are fast
// and repeatable. The start (example/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Real seconds a simulated frame lasts; FixedUpdate also steps by this much game time.</summary>
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static event Action LateFrame;
        internal static bool started, quit;
        internal static double time, fixedTime;
        static int frame;
        static string pendingScene;
        static AsyncOperation pendingLoad;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every live object, in the order it was made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;
        /// <summary>Errors thrown by the scripts: logged and collected, and the frame goes on, as in Unity.</summary>
        public static readonly List<string> Errors = new List<string>();
        public static bool QuitRequested => quit;

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
        }

        /// <summary>Destroys the current scene, builds the one registered under the name and starts it.</summary>
        public static void LoadScene(string name)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList()) Object.Destroy(go);
            coroutines.Clear();
            invokes.Clear();
            Resources.prefabs.Clear();
            Time.timeScale = 1;
            started = false;
            SceneManager.Build(name);
            started = true;
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList()) Enable(go);
        }

        internal static void LoadSceneAsync(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingLoad = operation;
        }

        /// <summary>Runs frames until the given seconds of game time have passed.</summary>
        public static void Run(float seconds)
        {
            double end = time + seconds - 1e-6;
            while (time < end && !quit) Frame();
        }

        /// <summary>One frame: Start, FixedUpdate steps, Update, Invoke timers, coroutines, tweens.</summary>
        public static void Frame()
        {
            frame++;
            if (pendingLoad != null)
            {
                if (pendingLoad.progress < 0.9f) pendingLoad.progress = 0.9f;
                else
                {
                    var operation = pendingLoad;
                    pendingLoad = null;
                    LoadScene(pendingScene);
                    operation.progress = 1;
                    operation.isDone = true;
                }
            }
            float scaled = FrameTime * Time.timeScale;
            time += scaled;
            foreach (var behaviour in Live()) if (!behaviour.started) { behaviour.started = true; Call(behaviour, "Start"); }
            Time.deltaTime = FrameTime;
            while (fixedTime + FrameTime <= time + 1e-6)
            {
                fixedTime += FrameTime;
                foreach (var behaviour in Live()) if (behaviour.started) Call(behaviour, "FixedUpdate");
            }
            Time.deltaTime = scaled;
            foreach (var behaviour in Live()) if (behaviour.started) Call(behaviour, "Update");
            foreach (var timer in invokes.ToList())
            {
                if (timer.due > time + 1e-6 || !invokes.Contains(timer)) continue;
                if (timer.repeat > 0) timer.due += timer.repeat; else invokes.Remove(timer);
                if (timer.owner.destroyed) { invokes.Remove(timer); continue; }
                Call(timer.owner, timer.method);
            }
            foreach (var coroutine in coroutines.ToList())
                if (coroutines.Contains(coroutine) && frame >= coroutine.resumeFrame && time + 1e-6 >= coroutine.resumeAt) Step(coroutine);
            LateFrame?.Invoke();
        }

        static List<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();

        internal static void Step(Coroutine coroutine)
        {
            bool more;
            try { more = coroutine.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { coroutines.Remove(coroutine); return; }
            coroutine.resumeFrame = frame + 1;
            // Only WaitForSeconds delays by game time here; any other yielded value, including
            // another coroutine, resumes on the next frame in this stub, unlike Unity, which waits
            // until a yielded coroutine has finished.
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        /// <summary>Awake then OnEnable for each script of an object now active, and of its active children.</summary>
        internal static void Enable(GameObject go)
        {
            if (!started || !go.activeInHierarchy) return;
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!go.activeInHierarchy) return;
                Wake(behaviour);
            }
            foreach (var child in go.transform.children.ToList()) Enable(child.gameObject);
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!started || !behaviour.gameObject.activeInHierarchy) return;
            if (!behaviour.awoken) { behaviour.awoken = true; Call(behaviour, "Awake"); }
            if (behaviour.enabled && !behaviour.enabledCalled && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.enabledCalled = true;
                Call(behaviour, "OnEnable");
            }
        }

        /// <summary>OnDisable for the scripts of an object no longer active; their coroutines stop.</summary>
        internal static void Disable(GameObject go)
        {
            foreach (var component in go.components.ToList()) Disable(component);
            foreach (var child in go.transform.children.ToList()) if (child.gameObject.activeSelf) Disable(child.gameObject);
        }

        internal static void Disable(Component component)
        {
            if (!(component is MonoBehaviour behaviour)) return;
            coroutines.RemoveAll(c => c.owner == behaviour);
            if (!behaviour.enabledCalled) return;
            behaviour.enabledCalled = false;
            Call(behaviour, "OnDisable");
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var method)) return method;
            for (var t = type; t != null && method == null; t = t.BaseType)
                method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = method;
        }

        static void Call(MonoBehaviour behaviour, string name)
        {
            var method = FindMethod(behaviour.GetType(), name);
            if (method == null) return;
            try
            {
                var result = method.Invoke(behaviour, null);
                if (result is IEnumerator routine && name == "Start") behaviour.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e.ToString());
            Console.WriteLine("Exception: " + e);
        }
    }
}
