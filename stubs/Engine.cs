// Plain stand-in of the Unity engine: the frame loop and the host-facing side (Engine), Time, Input, Screen, Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    /// <summary>The host's side: scenes, frames, contacts, output. Not Unity API.</summary>
    public static class Engine
    {
        public static float FrameLength = 0.02f;
        public static TextWriter Output = Console.Out;
        public static bool Quit;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int hold, pending = -1;
        internal static Scene scene = new Scene(-1, "");
        static readonly Queue<Object> doomed = new Queue<Object>();
        static readonly List<(Object o, double t)> delayed = new List<(Object, double)>();
        static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
        static readonly SortedDictionary<int, (string name, Action build)> scenes = new SortedDictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), (MethodInfo m, bool arg)> messages = new Dictionary<(Type, string), (MethodInfo, bool)>();
        static List<Action> later = new List<Action>();

        public static void Print(string line) => Output.WriteLine(line);
        public static void Later(Action a) => later.Add(a);
        public static void RegisterScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);
        public static void ClearScenes() => scenes.Clear();
        internal static int SceneCount => scenes.Count;
        internal static int SceneIndex(string name) => scenes.Where(s => s.Value.name == name).Select(s => s.Key).DefaultIfEmpty(-1).First();

        /// <summary>Forgets every object (no callbacks), time, input, queues and contacts; keeps scenes and PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject g in Objects(true).ToArray())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); doomed.Clear(); delayed.Clear(); contacts.Clear(); later.Clear();
            hold = 0; pending = -1; scene = new Scene(-1, ""); Quit = false;
            Time.Reset(); Input.Reset(); CrossPlatformInputManager.Reset();
            Random.InitState(Random.Seed);
            RenderSettings.skybox = new Material("Default-Skybox"); RenderSettings.ambientIntensity = 1;
        }

        /// <summary>Loads at once: destroys the roots not kept, builds the scene, then awakens it.</summary>
        public static void LoadScene(int index)
        {
            if (!scenes.TryGetValue(index, out var s)) throw new ArgumentException("No scene with build index " + index);
            pending = -1;
            DestroyNow(roots.Where(g => !g.kept).ToArray());
            scene = new Scene(index, s.name);
            hold++;
            try { s.build(); } finally { hold--; }
            foreach (GameObject g in roots.ToArray()) Activate(g);
            Flush();
        }
        public static void LoadScene(string name) => LoadScene(SceneIndex(name));

        internal static void RequestLoad(int index)
        {
            if (scenes.ContainsKey(index)) pending = index;
            else Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
        }

        /// <summary>One frame of FrameLength seconds.</summary>
        public static void Step()
        {
            Time.Advance(FrameLength);
            List<Action> now = later;
            later = new List<Action>();
            foreach (Action a in now) a();
            foreach (var p in contacts.ToArray())
            {
                if (!p.a || !p.b) contacts.Remove(p);
                else if (p.a.activeInHierarchy && p.b.activeInHierarchy) Touch(p.a, p.b, "OnTriggerStay");
            }
            behaviours.RemoveAll(b => b.destroyed);
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all) if (Live(b) && !b.started) { b.started = true; Call(b, "Start"); }
            // This stub only calls Start, Update and LateUpdate each frame and never calls
            // FixedUpdate, unlike Unity, which calls it on fixedDeltaTime steps; nothing here
            // reads fixedDeltaTime.
            foreach (MonoBehaviour b in all) if (Live(b) && b.started) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.go.activeInHierarchy) c.done = true;
                else if (c.frame != Time.frameCount && c.Ready) c.Resume();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour b in all) if (Live(b) && b.started) Call(b, "LateUpdate");
            delayed.RemoveAll(d => { if (!Time.Reached(d.t)) return false; doomed.Enqueue(d.o); return true; });
            Flush();
            if (pending >= 0) LoadScene(pending);
            Input.EndFrame();
        }

        /// <summary>Steps round(seconds / FrameLength) frames, at least one; stops early on Quit.</summary>
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / FrameLength));
            for (int i = 0; i < n && !Quit; i++) Step();
        }

        /// <summary>Live objects of the loaded scene and the kept set, depth-first in creation / sibling order.</summary>
        public static IEnumerable<GameObject> Objects(bool includeInactive) => roots.ToArray().SelectMany(r => Tree(r, includeInactive));
        static IEnumerable<GameObject> Tree(GameObject g, bool all)
        {
            if (g.destroyed || !all && !g.active) yield break;
            yield return g;
            foreach (Transform t in g.transform.children.ToArray())
                foreach (GameObject x in Tree(t.go, all)) yield return x;
        }
        public static GameObject FindObject(string name, bool includeInactive = false) => Objects(includeInactive).FirstOrDefault(g => g.name == name);

        /// <summary>a and b start touching: OnTriggerEnter both ways; OnTriggerStay every frame until Exit.</summary>
        public static void Enter(GameObject a, GameObject b)
        {
            if (!contacts.Any(p => Same(p, a, b))) contacts.Add((a, b));
            Touch(a, b, "OnTriggerEnter");
        }
        public static void Exit(GameObject a, GameObject b)
        {
            contacts.RemoveAll(p => Same(p, a, b));
            Touch(a, b, "OnTriggerExit");
        }
        /// <summary>OnCollisionEnter both ways (each side's Collision names the other).</summary>
        public static void Hit(GameObject a, GameObject b) { a.SendMessage("OnCollisionEnter", Collide(a, b)); b.SendMessage("OnCollisionEnter", Collide(b, a)); }

        static bool Same((GameObject a, GameObject b) p, GameObject a, GameObject b) =>
            ReferenceEquals(p.a, a) && ReferenceEquals(p.b, b) || ReferenceEquals(p.a, b) && ReferenceEquals(p.b, a);
        static Collider ColliderOf(GameObject g) => g.GetComponent<Collider>() ?? g.GetComponentInChildren<Collider>(true);
        static void Touch(GameObject a, GameObject b, string message)
        {
            Collider ca = ColliderOf(a), cb = ColliderOf(b);
            a.SendMessage(message, cb);
            b.SendMessage(message, ca);
        }
        static Collision Collide(GameObject self, GameObject other) => new Collision
        {
            gameObject = other, collider = ColliderOf(other), transform = other.transform, rigidbody = other.GetComponent<Rigidbody>(),
            contacts = new[] { new ContactPoint { point = other.transform.position, normal = (self.transform.position - other.transform.position).normalized } }
        };

        // ---- lifecycle ----
        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.go.activeInHierarchy;

        /// <summary>Finds a message by name on the most derived type first, whatever its visibility, and calls it with 0 or 1 argument.</summary>
        internal static void Call(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour)) return;
            Type type = c.GetType();
            if (!messages.TryGetValue((type, name), out var m))
            {
                for (Type t = type; m.m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m.m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                m.arg = m.m != null && m.m.GetParameters().Length == 1;
                messages[(type, name)] = m;
            }
            try { m.m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.arg ? new[] { arg } : null, null); }
            catch (Exception e) { Report(e, type.Name + "." + name); }
        }

        /// <summary>As in Unity, an exception in a script is printed and the frame goes on.</summary>
        internal static void Report(Exception e, string where)
        {
            Print("error: " + e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !b.onEnabled && !b.destroyed && b.go.activeInHierarchy) { b.onEnabled = true; Call(b, "OnEnable"); }
        }

        /// <summary>Awake (once) then OnEnable per component, depth-first, for an object active in hierarchy.</summary>
        internal static void Activate(GameObject g)
        {
            if (hold > 0 || g.destroyed || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) { if (!g.activeInHierarchy) return; Wake(c); }
            foreach (Transform t in g.transform.children.ToArray()) Activate(t.go);
        }

        static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour m) StopCoroutines(m);
                if (c is Behaviour b && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
            }
            foreach (Transform t in g.transform.children.ToArray()) if (t.go.active) Deactivate(t.go);
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was && !now) Deactivate(g);
            else if (!was && now) Activate(g);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || b.destroyed || !b.go.activeInHierarchy) return;
            if (b.enabled && !b.onEnabled) { b.onEnabled = true; Call(b, "OnEnable"); }
            else if (!b.enabled && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
        }

        internal static void StopCoroutines(MonoBehaviour m) { foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, m)) c.done = true; }

        // ---- destruction ----
        internal static void QueueDestroy(Object o, float t)
        {
            if (!o) return;
            if (t > 0) delayed.Add((o, Time.now + t)); else doomed.Enqueue(o);
        }

        static void Flush() { while (doomed.Count > 0) DestroyNow(doomed.Dequeue()); }

        /// <summary>Every object of the batch gets its OnDisable / OnDestroy before any is gone, as in a scene unload.</summary>
        static void DestroyNow(params GameObject[] batch)
        {
            var all = new List<GameObject>();
            foreach (GameObject g in batch) Collect(g, all);
            foreach (GameObject x in all) foreach (Component c in x.components.ToArray()) Teardown(c);
            foreach (GameObject g in batch)
            {
                Transform p = g.transform.parentT;
                if (p is null) roots.Remove(g); else p.children.Remove(g.transform);
            }
            foreach (GameObject x in all) { x.destroyed = true; foreach (Component c in x.components) Kill(c); }
        }

        static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g) DestroyNow(new[] { g });
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored in this stub, unlike Unity, which
                // logs an error and keeps the Transform.
                if (c is Transform) return;
                Teardown(c);
                c.go.components.Remove(c);
                Kill(c);
            }
            else o.destroyed = true;
        }

        static void Collect(GameObject g, List<GameObject> all) { all.Add(g); foreach (Transform t in g.transform.children) Collect(t.go, all); }

        static void Teardown(Component c)
        {
            if (!c.awoken || c.destroyed) return;
            if (c is Behaviour b && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
            Call(c, "OnDestroy");
        }

        static void Kill(Component c) { c.destroyed = true; if (c is MonoBehaviour m) StopCoroutines(m); }
    }

    public static class Time
    {
        internal static double now, real;  // kept in double so long runs do not drift
        public static float time => (float)now;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>Unscaled simulated seconds (not the wall clock), so runs repeat exactly.</summary>
        public static float realtimeSinceStartup => (float)real;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float frame)
        {
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            now += deltaTime;
            real += frame;
            frameCount++;
        }
        internal static void Reset() { now = real = 0; deltaTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1; }
        /// <summary>Whether scaled time, or with realtime the unscaled time, has reached t (within a microsecond).</summary>
        internal static bool Reached(double t, bool realtime = false) => (realtime ? real : now) + 1e-6 >= t;
    }

    public static class Input
    {
        static bool held, down, up;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 is simulated. GetMouseButton, GetMouseButtonDown and GetMouseButtonUp give
        /// false for 1 or 2, unlike Unity, which reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// Returns the value the host last set, unsmoothed, and 0 for an axis never set. Unity
        /// instead reads the Input Manager's axes and throws ArgumentException for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName) => CrossPlatformInputManager.GetAxis(axisName);

        // host setters
        public static void SetMouse(float x, float y) => mousePosition = new Vector3(x, y, 0);
        public static void PressMouse() { held = down = true; }
        public static void ReleaseMouse() { held = false; up = true; }
        internal static void EndFrame() { down = up = false; }
        internal static void Reset() { held = down = up = false; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// In this stub these are fixed at 1280 by 720 and are writable fields, unlike Unity, where
        /// they are read-only properties giving the actual window size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(Text(message));
        public static void LogWarning(object message) => Engine.Print("warning: " + Text(message));
        public static void LogError(object message) => Engine.Print("error: " + Text(message));
        static string Text(object m) => m == null ? "Null" : m.ToString();
    }
}
