// Stand-in for the Unity engine (player loop, time, scenes, prefs, logging), written for this project: only what the
// game's scripts call, plus EngineHost, the host side that example/ and tests/ use to play Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static List<Object> objects = new List<Object>();
        internal static List<Component> components = new List<Component>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static int currentScene;
        internal static bool building;

        internal class Invocation { public MonoBehaviour target; public string method; public double due; public int frame; }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message like Unity: found by name at any visibility; an exception is logged, not thrown.</summary>
        internal static void Send(Behaviour b, string name, params object[] args)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Wake(Behaviour b)
        {
            if (building || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy) SendEnable(b, true);
        }

        internal static void SendEnable(Behaviour b, bool on)
        {
            if (b.enableSent == on) return;
            b.enableSent = on;
            Send(b, on ? "OnEnable" : "OnDisable");
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            if (building || go.activeInHierarchy == was) return;
            if (was) Deactivate(go); else Activate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b && go.activeInHierarchy) Wake(b);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is Behaviour b && b.enableSent) SendEnable(b, false);
                StopCoroutines(c);
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        static void StopCoroutines(Component c)
        {
            foreach (var co in coroutines) if (co.owner == (object)c) co.done = true;
        }

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
                foreach (var c in go.components.ToArray().Reverse()) DestroyComponent(c);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { Destroy(comp.gameObject); return; }
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
            }
            obj.destroyed = true;
            objects.Remove(obj);
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.enableSent) SendEnable(b, false);
                if (b.awoken) Send(b, "OnDestroy");
            }
            StopCoroutines(c);
            invokes.RemoveAll(i => i.target == (object)c);
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour mb) behaviours.Remove(mb);
            objects.Remove(c);
        }

        /// <summary>Copies a GameObject hierarchy; references inside the copied hierarchy point at the copies.</summary>
        internal static T Clone<T>(T original, Transform parent, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform))) CopyFields(pair.Key, pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) Activate(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            bool wasBuilding = building;
            building = true;
            var copy = new GameObject(source.name + "(Clone)", source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.activeFlag = source.activeFlag;
            map[source] = copy;
            var st = source.transform;
            var ct = copy.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            if (st is RectTransform sr && ct is RectTransform cr) { cr.sizeDelta = sr.sizeDelta; cr.pivot = sr.pivot; }
            map[st] = ct;
            foreach (var c in source.components.Skip(1)) map[c] = copy.AddComponent(c.GetType());
            foreach (var child in st.children) CopyTree(child.gameObject, map).transform.SetParent(ct, false);
            building = wasBuilding;
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
                    else if (v is Events.UnityEvent e) v = e.Copy(map);
                    f.SetValue(to, v);
                }
            }
        }

        internal static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                c.frame = Time.frameCount;
                if (y is WaitForSeconds w) c.resumeAt = Time.timeAsDouble + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.done || c.frame >= Time.frameCount && !(c.wait is WaitForEndOfFrame)) return false;
            switch (c.wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.timeAsDouble + 1e-6 >= c.resumeAt;
                case Coroutine other: return !endOfFrame && other.done;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                default: return !endOfFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray()) if (Ready(c, endOfFrame)) Advance(c);
            coroutines.RemoveAll(c => c.done);
        }

        static IEnumerable<MonoBehaviour> Live() => behaviours.ToArray().Where(b => !b.destroyed && b.enableSent);

        internal static void Frame(float dt)
        {
            // No FixedUpdate is sent and no physics step runs in a frame of this stub, unlike
            // Unity, which calls FixedUpdate on a fixed timestep before Update.
            Time.Advance(dt);
            foreach (var op in loads.ToArray().Where(o => o.allowSceneActivation))
            {
                loads.Remove(op);
                EngineHost.LoadScene(op.sceneName);
                op.isDone = true;
            }
            for (int pass = 0; pass < 4; pass++)
            {
                var toStart = Live().Where(b => !b.started).ToArray();
                if (toStart.Length == 0) break;
                foreach (var b in toStart)
                {
                    if (b.started || b.destroyed || !b.enableSent) continue;
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (var b in Live()) if (!b.destroyed && b.enableSent) Send(b, "Update");
            foreach (var i in invokes.OrderBy(i => i.due).ToArray())
            {
                if (i.frame >= Time.frameCount || i.due > Time.timeAsDouble + 1e-6 || !invokes.Contains(i)) continue;
                invokes.Remove(i);
                if (!i.target.destroyed) Send(i.target, i.method);
            }
            RunCoroutines(false);
            DG.Tweening.DOTween.Tick(Time.deltaTime, Time.unscaledDeltaTime);
            foreach (var b in Live()) if (!b.destroyed && b.enableSent) Send(b, "LateUpdate");
            RunCoroutines(true);
        }
    }

    /// <summary>Host side, for example/ and tests only: scenes, frames, taps, clicks and quitting.</summary>
    public static class EngineHost
    {
        /// <summary>Scene builders by scene name: each makes the scene's objects as its scene file would.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Length of one frame in seconds.</summary>
        public static float FrameLength = 0.02f;
        /// <summary>Every error and exception logged so far.</summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>Unloads the scene (objects kept by DontDestroyOnLoad stay), builds the named one, runs its Zenject
        /// context, then wakes it.</summary>
        public static void LoadScene(string name)
        {
            foreach (var root in Engine.roots.ToArray().Where(r => !r.persistent)) Engine.Destroy(root);
            Engine.currentScene++;
            Engine.building = true;
            try { Scenes[name](); }
            finally { Engine.building = false; }
            var sceneRoots = Engine.roots.Where(r => r.scene == Engine.currentScene).ToArray();
            Zenject.SceneContext.Run(sceneRoots);
            foreach (var root in sceneRoots) WakeTree(root);
        }

        /// <summary>A loaded scene wakes each object's children before the object itself (Unity leaves the order
        /// between objects open; within one object, Awake then OnEnable for each script in turn).</summary>
        static void WakeTree(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (var child in go.transform.children.ToArray()) WakeTree(child.gameObject);
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b && go.activeInHierarchy) Engine.Wake(b);
        }

        public static void Step() => Engine.Frame(FrameLength);

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameLength);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>A finger tap on the game view (not over the GUI).</summary>
        public static void Tap() => Lean.Touch.LeanTouch.RaiseTap(new Lean.Touch.LeanFinger { ScreenPosition = new Vector2(Screen.width / 2f, Screen.height / 2f) });

        /// <summary>Presses the active, interactable button on the object of that name; false when there is none.</summary>
        public static bool Click(string name)
        {
            var button = Object.FindObjectsOfType<UI.Button>().FirstOrDefault(b => b.name == name && b.enabled && b.interactable);
            if (button == null) return false;
            button.onClick.Invoke();
            return true;
        }

        public static void Quit()
        {
            foreach (var b in Engine.behaviours.ToArray().Where(b => !b.destroyed && b.awoken)) Engine.Send(b, "OnApplicationQuit");
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (var b in Engine.behaviours.ToArray().Where(b => !b.destroyed && b.enableSent)) Engine.Send(b, "OnApplicationPause", paused);
        }


        /// <summary>Destroys everything and resets time, so a test starts from an empty engine.</summary>
        public static void Reset()
        {
            foreach (var root in Engine.roots.ToArray()) Engine.Destroy(root);
            foreach (var o in Engine.objects.ToArray()) o.destroyed = true;
            Engine.objects.Clear();
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Engine.loads.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            Lean.Touch.LeanTouch.Reset();
            Time.Reset();
            Errors.Clear();
        }
    }

    public static class Time
    {
        static float scale = 1;
        internal static double timeAsDouble, realtimeAsDouble, unscaledAsDouble;
        public static float timeScale { get { return scale; } set { scale = value; } }
        public static float time => (float)timeAsDouble;
        public static float realtimeSinceStartup => (float)realtimeAsDouble;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * scale;
            timeAsDouble += deltaTime;
            unscaledAsDouble += dt;
            // Real time here advances by the frame length passed in, not by the wall clock as
            // Unity's realtimeSinceStartup does. A slow or paused host therefore never widens the
            // gap between time and real time.
            realtimeAsDouble += dt;
        }

        internal static void Reset()
        {
            scale = 1;
            timeAsDouble = realtimeAsDouble = unscaledAsDouble = 0;
            deltaTime = unscaledDeltaTime = 0;
            frameCount = 0;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 in this stub, unlike Unity, which reports the actual display or
        /// window size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum RuntimePlatform { IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Fixed at Android in this stub, unlike Unity, which reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int targetFrameRate = -1;

        /// <summary>A browser is a device: the URL is logged.</summary>
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);

        public static void LogError(object message)
        {
            EngineHost.Errors.Add(message + "");
            Console.WriteLine("error: " + message);
        }

        public static void LogException(Exception e) => LogError(e);
    }

    /// <summary>Kept in a file (FilePath), written on every change.</summary>
    public static class PlayerPrefs
    {
        /// <summary>Host side: where the prefs are kept; the PLAYERPREFS environment variable sets it.</summary>
        public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "player.prefs";
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath).Where(l => l.Contains('\t')))
                            values[Uri.UnescapeDataString(line.Split('\t')[0])] = Uri.UnescapeDataString(line.Split('\t')[1]);
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.objects.OfType<T>().Where(o => !o.destroyed).ToArray();
    }

    [AttributeUsage(AttributeTargets.Field)] public class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    /// <summary>
    /// The bounds are discarded in this stub, unlike Unity's RangeAttribute, which keeps them in
    /// its min and max fields.
    /// </summary>
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    /// <summary>
    /// The header text is discarded in this stub, unlike Unity's HeaderAttribute, which keeps it in
    /// its header field.
    /// </summary>
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the first frame after allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            Engine.loads.Add(op);
            return op;
        }
    }
}
