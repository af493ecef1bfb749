/*
 * Stand-in for Unity's engine (not Unity itself): the player loop, the scene registry behind
 * Application.LoadLevel, touch input and the log of what a user would see or hear. Host is the
 * part that the host program (examples/Player) drives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static bool creatingAssets;
        internal static int deferWake;
        static bool loading;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static string pendingScene;

        /// <summary>Where the log is written; every line is also kept in Log.</summary>
        public static TextWriter Out = Console.Out;
        public static readonly List<string> Log = new List<string>();
        public static string LoadedScene { get; private set; }

        public static void Say(string kind, string text)
        {
            string line = "[" + kind + "] " + text;
            Log.Add(line);
            Out.WriteLine(line);
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Objects made inside build are prefabs (assets): not in the scene, never woken.</summary>
        public static GameObject Asset(Func<GameObject> build)
        {
            bool outer = creatingAssets;
            creatingAssets = true;
            try { return build(); } finally { creatingAssets = outer; }
        }

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
        public static void SetReachability(NetworkReachability reachability) { Application.internetReachability = reachability; }
        public static void SetDataPath(string path) { Directory.CreateDirectory(path); Application.persistentDataPath = path; }
        public static void SetFrameTime(float seconds) { Time.deltaTime = seconds; }

        /// <summary>A touch at x, y in screen pixels (origin bottom left) that begins on the next frame.</summary>
        public static void Touch(float x, float y)
        {
            Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } };
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(g => !g.isAsset && !g.destroyed);
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToList()) if (!go.isAsset) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            LoadedScene = name;
            Say("scene", "loaded " + name);
            loading = true;
            try { scenes[name](); } finally { loading = false; }
            foreach (GameObject go in SceneObjects().ToList()) Wake(go);
        }

        /// <summary>When set, Run keeps to the wall clock, as a phone does: each frame takes deltaTime.</summary>
        public static bool Paced;

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; i < frames; i++)
            {
                Frame();
                int wait = (int)((i + 1) * Time.deltaTime * 1000 - clock.ElapsedMilliseconds);
                if (Paced && wait > 0) System.Threading.Thread.Sleep(wait);
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            List<Component> all = Live();
            foreach (MonoBehaviour b in all.OfType<MonoBehaviour>())
                if (b.awoken && !b.started && Alive(b))
                {
                    b.started = true;
                    IEnumerator routine = Send(b, "Start") as IEnumerator;
                    if (routine != null) StartCoroutine(b, routine);
                }
            foreach (MonoBehaviour b in all.OfType<MonoBehaviour>()) if (b.started && Alive(b)) Send(b, "Update");
            foreach (Component c in Live()) c.EngineFrame(Time.deltaTime);
            Resume(false);
            foreach (MonoBehaviour b in Live().OfType<MonoBehaviour>()) if (b.started && Alive(b)) Send(b, "LateUpdate");
            foreach (Camera cam in Live().OfType<Camera>().Where(c => c.enabled).ToList())
            {
                foreach (MonoBehaviour b in cam.gameObject.components.OfType<MonoBehaviour>().ToList()) if (Alive(b)) Send(b, "OnPreRender");
                foreach (MonoBehaviour b in cam.gameObject.components.OfType<MonoBehaviour>().ToList()) if (Alive(b)) Send(b, "OnPostRender");
            }
            // OnGUI is sent once a frame, as a Repaint; Unity also sends it Layout and input
            // events, so there it may run several times a frame.
            Event.current.type = EventType.Repaint;
            foreach (MonoBehaviour b in Live().OfType<MonoBehaviour>()) if (b.started && Alive(b)) Send(b, "OnGUI");
            Resume(true);
            foreach (KeyValuePair<Object, float> d in doomed.ToList())
                if (d.Value <= Time.time + 1e-4f) { doomed.Remove(d); DestroyNow(d.Key); }
            Input.touches = new Touch[0];
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                doomed.Clear();
                LoadScene(name);
            }
        }

        /// <summary>Ends the app: OnApplicationQuit, then every object goes.</summary>
        public static void Quit()
        {
            foreach (Component c in Live()) if (c.awoken) Send(c, "OnApplicationQuit");
            foreach (GameObject go in objects.ToList()) if (!go.isAsset) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            pendingScene = null;
            LoadedScene = null;
        }

        /// <summary>Quits and forgets everything that a process would: PlayerPrefs, time, pacing, screen, log.</summary>
        public static void Reset()
        {
            Quit();
            PlayerPrefs.values.Clear();
            Log.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Time.deltaTime = 1f / 60f;
            Paced = false;
            SetScreen(720, 1280);
            Input.touches = new Touch[0];
        }

        internal static void RequestLoad(string name) { pendingScene = name; }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Added(Component c)
        {
            if (!loading && deferWake == 0 && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void Activated(GameObject go)
        {
            if (!loading && deferWake == 0 && !go.isAsset) Wake(go);
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Wake(c);
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        static void Wake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            Send(c, "Awake");
            if (!(c is Behaviour) || ((Behaviour)c).enabled) Send(c, "OnEnable");
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (component != null && component.awoken)
            {
                component.destroyed = true;
                Send(component, "OnDestroy");
            }
            obj.destroyed = true;
        }

        static List<Component> Live()
        {
            return objects.Where(g => !g.isAsset && !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).ToList();
        }

        static bool Alive(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        // Calls a message (public or private) on a component, as Unity does.
        internal static object Send(Component c, string message)
        {
            string key = c.GetType().FullName + "." + message;
            MethodInfo m;
            if (!messages.TryGetValue(key, out m))
            {
                for (Type t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            try { return m == null ? null : m.Invoke(c, null); }
            catch (TargetInvocationException e) { throw new Exception(message + " of " + c.GetType().Name + " failed", e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            if (!co.routine.MoveNext()) { co.done = true; return; }
            object current = co.routine.Current;
            co.atEndOfFrame = current is WaitForEndOfFrame;
            co.waitingFor = current as Coroutine;
            co.resumeAt = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0;
            co.readyFrame = Time.frameCount + (co.atEndOfFrame ? 0 : 1);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                // Coroutines end here only when their owner or its object is destroyed; Unity also
                // stops them when the object is deactivated.
                if (co.owner.destroyed || co.owner.gameObject.destroyed) { co.done = true; coroutines.Remove(co); continue; }
                if (co.atEndOfFrame != endOfFrame || Time.frameCount < co.readyFrame || Time.time + 1e-4f < co.resumeAt) continue;
                if (co.waitingFor != null && !co.waitingFor.done) continue;
                Step(co);
                if (co.done) coroutines.Remove(co);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done, atEndOfFrame;
        internal Coroutine waitingFor;
        internal float resumeAt;
        internal int readyFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60f;
        /// <summary>
        /// timeScale is a plain field, and neither deltaTime nor time changes with it here; in
        /// Unity both scale with it.
        /// </summary>
        public static float timeScale = 1;
        public static float time { get; internal set; }
        /// <summary>
        /// Game time here; in Unity it counts real seconds since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        public static int frameCount { get; internal set; }
        public static int renderedFrameCount { get { return frameCount; } }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        /// <summary>
        /// The mouse is never read here: the position is always zero and no button is ever down.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetMouseButtonDown(int button) { return false; }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Android unless SetPlatform changes it, whatever machine this runs on; Unity reports the
        /// platform it runs on.
        /// </summary>
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string persistentDataPath { get; internal set; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "player-data")).FullName;
        public static int targetFrameRate;

        public static void LoadLevel(string name)
        {
            Host.Say("scene", "LoadLevel(" + name + ")");
            Host.RequestLoad(name);
        }

        /// <summary>
        /// Only logs here; Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) { Host.Say("url", "OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory, and only ints; Unity saves PlayerPrefs between runs and also holds
        /// floats and strings.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Say("log", message == null ? "Null" : message.ToString()); }
    }

    public enum EventType { MouseDown, MouseUp, Repaint, Layout }

    public sealed class Event
    {
        public static readonly Event current = new Event();
        public EventType type;
    }

    public static class GUI
    {
        public static Color color = Color.white;
        /// <summary>
        /// GUI draws nothing here and Button never reports a click; in Unity, Button returns true
        /// on the frame it is clicked.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { }
        public static bool Button(Rect position, string text) { return false; }
    }

    public static class GL
    {
        /// <summary>
        /// GL calls do nothing here.
        /// </summary>
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
        public static void InvalidateState() { }
    }
}
