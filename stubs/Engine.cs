/*
 * Stand-in for Unity's player loop and its static services (Time, Input, Application, Screen,
 * PlayerPrefs, Debug, WaitForSeconds), plus Host: the small surface the example and the tests
 * use to register and load scenes, step frames and give input. No rendering, audio or editor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { A, Escape }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        internal static bool down, held, up;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        /// <summary>
        /// Only the left button (0) ever reports a press here; Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public sealed class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel => Host.scenes.FindIndex(s => s.name == Host.Scene);
        public static void LoadLevel(string name) => Host.RequestLoad(name, 0, null);
        public static void LoadLevel(int index) => LoadLevel(Host.scenes[index].name);
        /// <summary>
        /// The scene loads at the end of the next frame, and progress stays 0 until then and jumps
        /// to 1 along with isDone; Unity updates progress while the load runs.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            Host.RequestLoad(name, 1, op);
            return op;
        }
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 800;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values stay in memory and are lost when the process ends unless the host calls UseFile,
        /// while Unity's PlayerPrefs persist between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void DeleteAll() => values.Clear();

        // The host may keep them in a file, one "key kind value" a line: read here, written on each Set.
        static string file;

        public static void UseFile(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] w = line.Split(' ');
                values[w[0]] = w[1] == "int" ? int.Parse(w[2], CultureInfo.InvariantCulture) : (object)float.Parse(w[2], CultureInfo.InvariantCulture);
            }
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file == null) return;
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
                lines.Add(kv.Key + (kv.Value is int ? " int " : " float ") + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(file, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The host's part: scenes in build order, the frame loop, input, and the scripts' exceptions.
    public static class Host
    {
        internal sealed class Routine { public MonoBehaviour owner; public IEnumerator body; public double wake; public int frame; public bool done; }
        internal sealed class Pending { public MonoBehaviour owner; public string method; public double due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading;
        internal static double now;
        static int frame;
        static string loadName;
        static int loadFrame;
        static AsyncOperation loadOp;

        public static string Scene { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static readonly List<string> Errors = new List<string>();

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static void Reset(int seed = 1)
        {
            Unload();
            scenes.Clear();
            PlayerPrefs.DeleteAll();
            Input.down = Input.held = Input.up = false;
            Input.keys.Clear();
            Errors.Clear();
            QuitRequested = false;
            Time.timeScale = 1;
            Screen.width = 1280;
            Screen.height = 800;
            Random.rng = new System.Random(seed);
            now = 0;
            frame = 0;
            loadName = null;
            Scene = null;
        }

        public static void MouseDown() { Input.down = Input.held = true; }
        public static void MouseUp() { Input.up = true; Input.held = false; }
        public static void PressKey(KeyCode key) => Input.keys.Add(key);

        static void Unload()
        {
            foreach (GameObject go in objects)
            {
                // Unloading a scene sends no OnDisable or OnDestroy message here, though Unity
                // sends both.
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            contacts.Clear();
        }

        public static void Load(string name)
        {
            Unload();
            Scene = name;
            loading = true;
            try { scenes.Find(s => s.name == name).build(); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) EnableOne(go);
        }

        internal static void RequestLoad(string name, int framesLater, AsyncOperation op)
        {
            loadName = name;
            loadFrame = frame + framesLater;
            loadOp = op;
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        static void Frame()
        {
            frame++;
            // Every frame lasts a fixed 0.02 scaled seconds and FixedUpdate runs exactly once per
            // frame while timeScale is above zero; Unity measures real frame time and may run
            // FixedUpdate zero or several times in one frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            now += Time.deltaTime;
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            if (Time.timeScale > 0)
            {
                Call("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            Call("Update");
            foreach (Pending p in invokes.ToArray())
                if (p.due <= now + 1e-6 && !p.owner.destroyed)
                {
                    invokes.Remove(p);
                    Send(p.owner, p.method);
                }
            foreach (Routine r in routines.ToArray())
                if (!r.done && r.frame < frame && r.wake <= now + 1e-6) Resume(r);
            routines.RemoveAll(r => r.done);
            foreach (Object o in destroys.ToArray()) if (o is GameObject go) Remove(go);
            destroys.Clear();
            if (loadName != null && frame >= loadFrame)
            {
                string name = loadName;
                AsyncOperation op = loadOp;
                loadName = null;
                Load(name);
                if (op != null)
                {
                    op.isDone = true;
                    op.progress = 1;
                }
            }
            Input.down = Input.up = false;
            Input.keys.Clear();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, message);
        }

        // The scripts destroy whole objects only: the object and its children go.
        static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.transform.parent = null;
            // No OnDisable or OnDestroy message is sent, unlike Unity, which sends both to the
            // behaviours of a destroyed object.
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
            StopRoutines();
        }

        // Awake (once) and OnEnable for each behaviour of an object just become active, and of
        // its children that are active with it.
        internal static void Activate(GameObject go)
        {
            if (!loading) Enable(go);
        }

        static void Enable(GameObject go)
        {
            EnableOne(go);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Enable(child.gameObject);
        }

        static void EnableOne(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                c.Enabled();
                if (c is MonoBehaviour mb) Wake(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        // Deactivation and destruction stop the coroutines of the objects no longer active.
        internal static void StopRoutines()
        {
            foreach (Routine r in routines)
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) r.done = true;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body == null || !owner.gameObject.activeInHierarchy) return;
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    r.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                r.done = true;
                Report(r.owner, e);
                return;
            }
            r.frame = frame;
            // Any yielded value other than WaitForSeconds, such as an AsyncOperation, a nested
            // coroutine or WaitForEndOfFrame, only waits for the next frame here; Unity waits for
            // the operation or coroutine to finish, or for the end of the frame.
            r.wake = r.body.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        // Calls a message by name, public or private, on the most derived class that declares it.
        internal static object Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), message, args.Length);
            if (m == null) return null;
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e)
            {
                Report(mb, e.InnerException);
                return null;
            }
        }

        static MethodInfo Find(Type type, string name, int arity)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == arity) found = m;
            return methods[(type, name)] = found;
        }

        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && go.activeInHierarchy) Send(mb, message, arg);
        }

        static void Report(MonoBehaviour mb, Exception e)
        {
            string line = mb.GetType().Name + ": " + e.GetType().Name + ": " + e.Message;
            Errors.Add(line);
            Console.Error.WriteLine(line + Environment.NewLine + e.StackTrace);
        }
    }
}
