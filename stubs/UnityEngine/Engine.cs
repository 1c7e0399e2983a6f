// Stand-in for the Unity engine: the player loop that Unity runs and a host (the example, the tests)
// drives here. Not Unity's code; it does what these scripts rely on, in Unity's order.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each frame: Start for scripts that have not had it (in creation order), Update, the
    /// coroutines that are due, LateUpdate, OnAnimatorIK beside an enabled Animator; then the due
    /// destroys and a requested scene load.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static List<MonoBehaviour> awakeLater;
        private static int requestedScene = -1;

        internal static int frame;
        internal static double time;
        internal static double unscaledTime;
        internal static float deltaTime;
        internal static int activeScene;

        /// <summary>
        /// Builds the objects of a scene when it is loaded; set by the host.
        /// </summary>
        public static Action<int> SceneBuilder;

        /// <summary>
        /// The length of one frame in seconds.
        /// </summary>
        public static float FrameTime = 1.0f / 30.0f;

        /// <summary>
        /// Exceptions thrown by scripts; as in Unity they are logged and the frame goes on.
        /// </summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>
        /// Destroys everything, resets time and the device's state, and loads <paramref name="scene"/>.
        /// </summary>
        public static void Start(int scene)
        {
            foreach (GameObject go in objects.ToArray()) go.DestroyNow();
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroys.Clear();
            Exceptions.Clear();
            requestedScene = -1;
            frame = 0;
            time = unscaledTime = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Input.Reset();
            Load(scene);
        }

        /// <summary>
        /// Runs frames for <paramref name="seconds"/> of real time.
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            frame++;
            deltaTime = FrameTime * Time.timeScale;
            time += deltaTime;
            unscaledTime += FrameTime;

            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            CallStarted("Update");
            int count = coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine c = coroutines[i];
                if (!c.done && !c.owner.destroyed && c.Due) c.Advance();
            }
            CallStarted("LateUpdate");
            count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour b = behaviours[i];
                Animator animator = b.started && b.isActiveAndEnabled ? b.GetComponent<Animator>() : null;
                if (animator && animator.enabled) Call(b, "OnAnimatorIK", 0);
            }

            Predicate<KeyValuePair<Object, double>> isDue = pending => pending.Value <= time + 1e-6;
            List<KeyValuePair<Object, double>> due = destroys.FindAll(isDue);
            destroys.RemoveAll(isDue);
            foreach (KeyValuePair<Object, double> pending in due) DestroyNow(pending.Key);
            Sweep();
            Input.EndFrame();
            if (requestedScene >= 0)
            {
                int scene = requestedScene;
                requestedScene = -1;
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.m_Parent is null && !go.keptOnLoad) go.DestroyNow();
                }
                Sweep();
                Load(scene);
            }
        }

        internal static void RequestScene(int index) { requestedScene = index; }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            if (awakeLater != null) awakeLater.Add(behaviour);
            else Call(behaviour, "Awake");
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine c in coroutines)
            {
                if (!c.owner.gameObject.activeInHierarchy) c.done = true;
            }
        }

        /// <summary>
        /// Logs what a script threw, unwrapped from a reflected call, and keeps it in Exceptions.
        /// </summary>
        public static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        private static void Load(int scene)
        {
            activeScene = scene;
            Console.WriteLine("Scene " + scene + " loaded");
            awakeLater = new List<MonoBehaviour>();
            if (SceneBuilder != null) SceneBuilder(scene);
            List<MonoBehaviour> built = awakeLater;
            awakeLater = null;
            foreach (MonoBehaviour b in built)
            {
                if (!b.destroyed) Call(b, "Awake");
            }
        }

        private static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (!(go is null))
            {
                go.DestroyNow();
                return;
            }
            Component component = (Component)obj;
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }

        private static void Sweep()
        {
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        private static void CallStarted(string method)
        {
            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started && b.isActiveAndEnabled) Call(b, method);
            }
        }

        private static void Call(MonoBehaviour behaviour, string method, params object[] arguments)
        {
            Type type = behaviour.GetType();
            string key = type.FullName + "." + method;
            MethodInfo info;
            if (!methods.TryGetValue(key, out info))
            {
                info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = info;
            }
            if (info == null) return;
            try
            {
                info.Invoke(behaviour, arguments.Length == 0 ? null : arguments);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }
    }
}
