// Stand-in for the Unity engine (UnityEngine): the player loop, message dispatch, coroutines, level loading,
// Instantiate's cloning, and the small host API (levels, prefabs, screen, prefs file, input) the Player drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>One element the GUI drew in the last frame, with its rect after GUI.matrix.</summary>
    public class GuiRecord
    {
        /// <summary>
        /// Runs a scene of GameObjects one frame per Step: it sends Unity messages by reflection,
        /// runs coroutines, destroys objects and loads levels at set points of the frame, clones
        /// hierarchies for Instantiate and keeps the last frame's GUI records for the host to read.
        /// Unlike Unity, time moves only when Step is called and always by 0.02 s, so each Step
        /// runs FixedUpdate exactly once.
        /// </summary>
        public string Kind, Text;
        public Rect Rect;
        public float Alpha;
        public MonoBehaviour Owner;
        public override string ToString()
        {
            string s = string.Format("{0} ({1},{2},{3},{4}) {5}", Kind, Math.Round(Rect.x), Math.Round(Rect.y),
                Math.Round(Rect.width), Math.Round(Rect.height), Text);
            return Alpha < 1f ? s + " alpha=" + Alpha.ToString("0.00") : s;
        }
    }

    public static class Host
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly List<Object> destroys = new List<Object>();
        static readonly List<CoroutineState> coroutines = new List<CoroutineState>();
        static int pendingLevel = -1, asyncFrames;
        /// <summary>How many frames an asynchronous level load takes to finish.</summary>
        public const int AsyncLoadFrames = 25;
        static AsyncOperation pendingAsync;
        internal static List<GuiRecord> gui = new List<GuiRecord>();

        /// <summary>Every Debug.Log and print line, and every exception a message threw.</summary>
        public static event Action<string> Log;
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static event Action<int> LevelLoaded;
        public static IList<GuiRecord> LastGui { get { return gui; } }

        /// <summary>Clears the whole engine: objects, levels, prefabs, time, input, prefs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            scene.Clear(); levels.Clear(); prefabs.Clear(); destroys.Clear(); coroutines.Clear(); gui = new List<GuiRecord>();
            Exceptions.Clear(); Log = null; LevelLoaded = null;
            pendingLevel = -1; pendingAsync = null;
            Time.time = 0; Application.loadedLevel = 0; Random.seed = 0;
            Input.Reset(); PlayerPrefs.Load(null);
            RenderSettings.Reset();
            Screen.width = 1280; Screen.height = 800;
        }

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetPrefsFile(string path) { PlayerPrefs.Load(path); }
        public static void RegisterLevel(int index, Action builder) { levels[index] = builder; }

        /// <summary>Takes a built object out of the scene and keeps it as the prefab Resources.Load returns.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            MarkPrefab(prefab.transform);
            prefabs[path] = prefab;
        }
        static void MarkPrefab(Transform t)
        {
            scene.Remove(t.gameObject);
            foreach (Transform c in t.children) MarkPrefab(c);
        }
        internal static Object LoadResource(string path) { Object o; return prefabs.TryGetValue(path, out o) ? o : null; }

        /// <summary>Builds a level at once, as the first one the Player starts on.</summary>
        public static void LoadLevelNow(int index)
        {
            foreach (GameObject go in scene.ToArray())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            Application.loadedLevel = index;
            Action build;
            if (levels.TryGetValue(index, out build)) build();
            if (LevelLoaded != null) LevelLoaded(index);
        }
        internal static void RequestLevel(int index, AsyncOperation op)
        {
            pendingLevel = index; pendingAsync = op; asyncFrames = op == null ? 0 : AsyncLoadFrames;
        }

        internal static void Register(GameObject go) { scene.Add(go); }
        internal static List<GameObject> SceneObjects() { return new List<GameObject>(scene); }

        internal static void Write(string line) { if (Log != null) Log(line); }

        /// <summary>Runs one frame of 0.02 s.</summary>
        public static void Step()
        {
            // An asynchronous load always takes exactly AsyncLoadFrames Steps, with progress
            // rising by an equal share each Step, whereas Unity's progress follows the real
            // loading work.
            if (pendingAsync != null && asyncFrames > 0) pendingAsync.progress = 1f - (float)--asyncFrames / AsyncLoadFrames;
            if (pendingLevel >= 0 && asyncFrames <= 0)
            {
                int level = pendingLevel; AsyncOperation op = pendingAsync;
                pendingLevel = -1; pendingAsync = null;
                LoadLevelNow(level);
                if (op != null) { op.isDone = true; op.progress = 1f; }
            }
            Time.time += Time.deltaTime;
            StartNewBehaviours();
            Input.BeginFrame();
            ForEachBehaviour("FixedUpdate");
            Physics.Step();
            ForEachBehaviour("Update");
            RunCoroutines();
            Animation.StepAll();
            ForEachBehaviour("LateUpdate");
            RunGui();
            RunDestroys();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in scene.ToArray())
                foreach (Component c in go.components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed && !go.destroyed) yield return mb;
                }
        }

        /// <summary>
        /// Awake, OnEnable and Start all run here, at the start of the next Step, even for
        /// behaviours made by Instantiate or AddComponent during a frame; Unity calls Awake and
        /// OnEnable at once, inside those calls.
        /// </summary>
        static void StartNewBehaviours()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var todo = new List<MonoBehaviour>();
                foreach (MonoBehaviour mb in Behaviours())
                    if (mb.gameObject.activeInHierarchy && (!mb.awoken || (!mb.started && mb.enabled))) todo.Add(mb);
                if (todo.Count == 0) return;
                foreach (MonoBehaviour mb in todo)
                    if (!mb.awoken) { mb.awoken = true; Messages.Call(mb, "Awake"); if (mb.enabled) Messages.Call(mb, "OnEnable"); }
                foreach (MonoBehaviour mb in todo)
                    if (!mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.started = true; Messages.Call(mb, "Start"); }
            }
        }

        static void ForEachBehaviour(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Messages.Call(mb, message);
        }

        static void RunGui()
        {
            gui = new List<GuiRecord>();
            var list = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy && Messages.Has(mb, "OnGUI")) list.Add(mb);
            GUI.BeginFrame();
            // ascending depth; OrderBy is stable, so creation order holds within one depth
            foreach (MonoBehaviour mb in list.OrderBy(b => b.guiDepth))
            {
                if (mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                GUI.BeginBehaviour(mb);
                // OnGUI is called once per behaviour per frame here, whereas Unity calls it once
                // for each GUI event, several times a frame.
                Messages.Call(mb, "OnGUI");
                mb.guiDepth = GUI.depth;
            }
        }

        internal static void ScheduleDestroy(Object obj) { if (!ReferenceEquals(obj, null)) destroys.Add(obj); }

        /// <summary>Objects destroyed during the frame go at its end.</summary>
        static void RunDestroys()
        {
            foreach (Object d in destroys.ToArray())
            {
                destroys.Remove(d);
                if (d.destroyed) continue;
                if (d is GameObject) DestroyNow((GameObject)d);
                else DestroyComponent((Component)d);
            }
        }

        static void DestroyComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && mb.awoken) Messages.Call(mb, "OnDestroy");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        internal static void DestroyNow(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb != null && mb.awoken && !mb.destroyed) Messages.Call(mb, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            scene.Remove(go);
        }

        class CoroutineState
        {
            public MonoBehaviour Owner;
            public IEnumerator Routine;
            public object Wait;
            public float Until;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var state = new CoroutineState { Owner = owner, Routine = routine };
            if (Advance(state)) coroutines.Add(state);
            return new Coroutine();
        }

        static bool Advance(CoroutineState s)
        {
            bool more;
            try { more = s.Routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) return false;
            s.Wait = s.Routine.Current;
            var w = s.Wait as WaitForSeconds;
            if (w != null) s.Until = Time.time + w.seconds;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (CoroutineState s in coroutines.ToArray())
            {
                if (s.Owner.destroyed || !s.Owner.gameObject.activeInHierarchy) { coroutines.Remove(s); continue; }
                // A yielded Coroutine, null or any other value waits one frame only here, whereas
                // Unity waits for a yielded Coroutine to finish.
                if (s.Wait is WaitForSeconds && Time.time + 1e-4f < s.Until) continue;
                if (s.Wait is AsyncOperation && !((AsyncOperation)s.Wait).isDone) continue;
                if (!Advance(s)) coroutines.Remove(s);
            }
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions.Add(e);
            Write("exception: " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
        }
        static string FirstFrame(Exception e)
        {
            string st = e.StackTrace ?? "";
            int i = st.IndexOf('\n');
            return (i > 0 ? st.Substring(0, i) : st).Trim();
        }
    }

    /// <summary>Finds and calls messages by name on behaviours, whatever their visibility.</summary>
    internal static class Messages
    {
        static readonly Dictionary<string, MethodInfo[]> cache = new Dictionary<string, MethodInfo[]>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static MethodInfo[] Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo[] found;
            if (cache.TryGetValue(key, out found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(All | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            cache[key] = found = list.ToArray();
            return found;
        }

        public static bool Has(Component c, string name) { return Find(c.GetType(), name).Length > 0; }

        public static void Call(Component c, string name)
        {
            foreach (MethodInfo m in Find(c.GetType(), name))
                if (m.GetParameters().Length == 0) { Invoke(c, m, null); return; }
        }

        public static bool Send(Component c, string name, object arg)
        {
            MethodInfo[] ms = Find(c.GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo pick = null;
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) { pick = m; break; }
                if (ps.Length == 0 && pick == null) pick = m;
            }
            if (pick == null) pick = ms[0];
            Invoke(c, pick, pick.GetParameters().Length == 1 ? new[] { arg } : null);
            return true;
        }

        static void Invoke(Component c, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(c, args);
                var routine = r as IEnumerator;
                if (routine != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(routine);
            }
            catch (Exception e) { Host.Report(e); }
        }
    }

    /// <summary>Instantiate: clones a hierarchy, copies what Unity would serialize, and remaps references.</summary>
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source.transform, null, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                var sc = pair.Key as Component;
                if (sc != null && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
            }
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.gameObject.name);
            go.tag = src.gameObject.tag; go.activeFlag = src.gameObject.activeFlag;
            map[src.gameObject] = go; map[src] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = src.localPosition;
            go.transform.localRotation = src.localRotation;
            go.transform.localScale = src.localScale;
            foreach (Component c in src.gameObject.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = go.AddComponent(c.GetType());
                map[c] = copy;
                var b = c as Behaviour;
                if (b != null) ((Behaviour)copy).enabled = b.enabled;
            }
            foreach (Transform child in src.children) CloneTree(child, go.transform, map);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Namespace == "UnityEngine";
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!engine && !Serialized(f)) continue;
                    f.SetValue(dst, Copy(f.GetValue(src), map));
                }
            }
        }

        /// <summary>
        /// Only public fields count as serialized here; Unity also copies private fields marked
        /// SerializeField, which a clone from this stub leaves at the new component's own initial
        /// values.
        /// </summary>
        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
            return f.IsPublic;
        }

        internal static object Copy(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            var uo = v as Object;
            if (uo != null) { Object m; return map != null && map.TryGetValue(uo, out m) ? m : uo; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            var arr = v as Array;
            if (arr != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Copy(arr.GetValue(i), map), i);
                return copy;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable) && !(v is Delegate))
            {
                object copy = Activator.CreateInstance(t, true);
                for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                    foreach (FieldInfo f in b.GetFields(Fields))
                        if (!f.IsStatic) f.SetValue(copy, Copy(f.GetValue(v), map));
                return copy;
            }
            return v;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 0.02, whereas Unity measures the real duration of the last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
    }

    public static class Random
    {
        /// <summary>
        /// System.Random gives other sequences for a seed than Unity's generator, so seeded runs do
        /// not reproduce Unity's numbers.
        /// </summary>
        static System.Random rng = new System.Random(0);
        static int currentSeed;
        public static int seed { get { return currentSeed; } set { currentSeed = value; rng = new System.Random(value); } }
        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max)
        {
            double u = rng.Next(0, 1 << 24) / (double)((1 << 24) - 1);
            return (float)(min + (max - min) * u);
        }
        /// <summary>max excluded (min when the two are equal).</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write("log: " + message); }
        /// <summary>
        /// Errors get the same "log: " prefix as plain messages, whereas Unity logs them at error
        /// level.
        /// </summary>
        public static void LogError(object message) { Host.Write("log: " + message); }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) { Host.RequestLevel(index, null); }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation();
            Host.RequestLevel(index, op);
            return op;
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Host.LoadResource(path); }
        public static Object Load(string path, Type type)
        {
            Object o = Host.LoadResource(path);
            return o != null && type.IsInstanceOfType(o) ? o : null;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 800;
        public static int sleepTimeout { get; set; }
    }


    /// <summary>Kept in a text file (key, type, value a line), written on every Set.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Load(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !System.IO.File.Exists(path)) return;
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            foreach (string line in System.IO.File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length < 3) continue;
                string v = Uri.UnescapeDataString(p[2]);
                if (p[1] == "int") values[p[0]] = int.Parse(v, inv);
                else values[p[0]] = v;
            }
        }

        public static void Save()
        {
            if (file == null) return;
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            var lines = new List<string>();
            foreach (var kv in values)
            {
                string type = kv.Value is int ? "int" : "string";
                string v = Convert.ToString(kv.Value, inv);
                lines.Add(kv.Key + "\t" + type + "\t" + Uri.EscapeDataString(v));
            }
            System.IO.File.WriteAllLines(file, lines);
        }

        /// <summary>
        /// Rewrites the whole file on every Set, whereas Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int def) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : def; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string def) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : def; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
    }
}
