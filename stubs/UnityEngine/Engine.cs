// Stand-in for the Unity engine: the runtime that holds the scene, runs the frame loop,
// Invoke, deferred Destroy and scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal record Pending(float due, MonoBehaviour target, string method);

        // Scene objects in creation order, those kept by DontDestroyOnLoad first.
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static long frames;
        internal static bool building;

        // Scene builders by name, as the build settings list the scene files.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }
        // Where Debug.Log, Application and exceptions print.
        public static Action<string> Output = Console.WriteLine;

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        // Keeps a prefab out of the scene.
        public static GameObject Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform c in go.transform.children) Prefab(c.gameObject);
            return go;
        }

        internal static GameObject Instantiate(GameObject original)
        {
            GameObject clone = Clone(original, original.name + "(Clone)");
            Activated(clone);
            return clone;
        }

        static GameObject Clone(GameObject src, string name)
        {
            GameObject go = new GameObject(name) { tag = src.tag, layer = src.layer };
            go.SetActive(src.activeSelf);
            foreach (Component c in src.components) c.CloneFor(go);
            foreach (Transform child in src.transform.children)
                Clone(child.gameObject, child.name).transform.SetParent(go.transform, false);
            return go;
        }

        // An animator goes back to its entry state when its object is activated or deactivated.
        internal static void Rewind(GameObject go)
        {
            foreach (Animator a in go.components.OfType<Animator>()) a.state = null;
            foreach (Transform c in go.transform.children) Rewind(c.gameObject);
        }

        // An object that becomes active wakes.
        internal static void Activated(GameObject go)
        {
            Rewind(go);
            Wake(go);
        }

        static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            if (!building && go.inScene)
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList()) Awake(m);
            foreach (Transform c in go.transform.children.ToList()) Wake(c.gameObject);
        }

        internal static void Awake(MonoBehaviour m)
        {
            if (m.awoken || m.destroyed || !m.gameObject.activeInHierarchy) return;
            m.awoken = true;
            Call(m, "Awake");
        }

        // Calls a script's message or callback; an exception is printed and the frame goes on.
        public static void Call(MonoBehaviour m, string method, params object[] args)
        {
            Type type = m.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    info = t.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, method)] = info;
            }
            // A method declared with a different number of parameters is skipped, so an
            // OnCollisionEnter2D written without its Collision2D argument never runs here, though
            // Unity calls that form too.
            if (info == null || info.GetParameters().Length != args.Length) return;
            try { info.Invoke(m, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        public static void Report(Exception e) => Output(e.GetType().Name + ": " + e.Message);

        // Empties the scene, the saved prefs and the clock, as a fresh start of the game.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            invokes.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            frames = 0;
            Time.time = 0;
            QuitRequested = false;
            PlayerPrefs.DeleteAll();
            Input.Clear();
        }

        // Builds the named scene now, as opening it in the editor would.
        public static void LoadNow(string name)
        {
            foreach (GameObject go in objects.Where(g => !g.keep).ToList()) DestroyNow(go);
            invokes.RemoveAll(p => p.target.destroyed);
            int first = objects.Count;
            building = true;
            try { Scenes[name](); }
            finally { building = false; }
            SceneName = name;
            foreach (GameObject go in objects.Skip(first).Where(g => g.transform.parent == null).ToList()) Activated(go);
        }

        internal static void LoadLater(string name) => pendingScene = name;

        public static void Frame()
        {
            frames++;
            Time.time = (float)(frames * (double)Time.deltaTime);
            List<MonoBehaviour> live = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in live)
                if (!m.started && Runs(m)) { m.started = true; Call(m, "Start"); }
            // FixedUpdate runs exactly once per frame here, right after any Start calls, whereas
            // Unity runs it zero or more times a frame on its own fixed timestep.
            foreach (MonoBehaviour m in live.Where(m => m.started).ToList())
                if (Runs(m)) Call(m, "FixedUpdate");
            foreach (MonoBehaviour m in live.Where(m => m.started).ToList())
                if (Runs(m)) Call(m, "Update");
            Pending due;
            while ((due = invokes.Where(p => p.due <= Time.time + 0.0001f).OrderBy(p => p.due).FirstOrDefault()) != null)
            {
                invokes.Remove(due);
                if (!due.target.destroyed) Call(due.target, due.method);
            }
            Input.EndFrame();
            EndOfFrame();
        }

        static bool Runs(MonoBehaviour m) => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;

        static void EndOfFrame()
        {
            foreach (Object o in destroyQueue.ToList())
            {
                if (o is GameObject go) DestroyNow(go);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        /// <summary>
        /// Marks the object, its children and their components destroyed and drops them from the
        /// scene without calling OnDisable or OnDestroy, which Unity calls on destroyed scripts.
        /// </summary>
        static void DestroyNow(GameObject go)
        {
            foreach (Transform c in go.transform.children.ToList()) DestroyNow(c.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }
    }
}
