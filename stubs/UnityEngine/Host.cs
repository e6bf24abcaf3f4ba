// Stand-in for the Unity engine: no rendering; it runs the game's scripts as Unity would.
// Host: the runtime loop (frames, callbacks, coroutines, invokes, destroys, scene loads, cloning)
// and the few calls with which the example and the tests play Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        const double Step0 = 0.02;
        const double Eps = 1e-6;

        internal static readonly List<GameObject> all = new List<GameObject>();   // creation order
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static readonly List<(MonoBehaviour b, string method, double due, int frame)> invokes = new List<(MonoBehaviour, string, double, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<string> nextKeys = new HashSet<string>();
        static readonly List<UnityEngine.Touch> nextTouches = new List<UnityEngine.Touch>();
        internal static HashSet<string> keys = new HashSet<string>();
        internal static UnityEngine.Touch[] touches = new UnityEngine.Touch[0];
        static bool building;
        static string pendingScene;
        static long stamps;
        static int frame;
        static double time;
        internal static double unscaled, sinceLoad;
        internal static float deltaTime, timeScale = 1f;

        // ---- host-side API ----

        public static string PersistentDataPath { get; set; } = System.IO.Path.GetTempPath().TrimEnd('/', '\\');
        public static int ScreenWidth { get; set; } = 1080;
        public static int ScreenHeight { get; set; } = 1920;
        public static List<string> Errors { get; } = new List<string>();
        public static int ErrorCount => Errors.Count;
        /// <summary>Where logged errors are written.</summary>
        public static Action<string> Log { get; set; } = s => Console.Error.WriteLine(s);

        public static void LogError(string message)
        {
            Errors.Add(message);
            Log?.Invoke(message);
        }

        /// <summary>All live scene objects, active or not, in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects => all.FindAll(g => !g.destroyed && g.InScene);

        /// <summary>A new prefab root: outside the scene, no callbacks, never found.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefabRoot = true };

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>The name of the scene last loaded.</summary>
        public static string CurrentScene { get; private set; }

        public static void LoadScene(string name)
        {
            pendingScene = name;
            EndOfFrame();
        }

        public static void Step(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step0); i > 0; i--) Frame();
        }

        public static void PressKey(string key) => nextKeys.Add(key);   // read in the next Frame, after its Start calls

        /// <summary>As in Unity, Touch and Click first run the Start calls pending from the last frame (a scene just
        /// loaded), so the pointer-down handlers that the host calls next meet started behaviours.</summary>
        public static void Touch(Vector2 screenPoint)
        {
            StartPass();
            nextTouches.Add(new UnityEngine.Touch { position = screenPoint, phase = TouchPhase.Began });
        }

        /// <summary>OnPointerDown on the object's active, enabled handlers. As in Unity, what they destroy or load
        /// takes effect at the end of the frame, after the button's OnClick calls.</summary>
        public static void Click(GameObject go)
        {
            if (go == null) { LogError("Click: no such object"); return; }
            StartPass();
            var data = new PointerEventData { position = Camera.main != null ? ScreenPoint(go.transform.position) : (Vector2)go.transform.position };
            foreach (var c in go.components.ToArray())
                if (c is IPointerDownHandler h && !c.destroyed && go.Live && (!(c is Behaviour b) || b.enabled))
                    try { h.OnPointerDown(data); } catch (Exception e) { LogException(e); }
        }

        public static Vector2 ScreenPoint(Vector3 world)
        {
            Camera cam = Camera.main;
            if (cam == null) { LogError("ScreenPoint: no main camera"); return default; }
            Vector3 v = cam.WorldToViewportPoint(world);
            return new Vector2(v.x * ScreenWidth, v.y * ScreenHeight);
        }

        /// <summary>OnApplicationQuit on every behaviour of the active scene objects.</summary>
        public static void Quit()
        {
            foreach (var g in all.ToArray())
                if (g.Live)
                    foreach (var c in g.components.ToArray()) if (c is MonoBehaviour b && !b.destroyed) Call(b, "OnApplicationQuit");
        }

        /// <summary>Forgets every object and scene, time, input and errors.</summary>
        public static void Reset()
        {
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            all.Clear(); scenes.Clear(); destroys.Clear(); coroutines.Clear(); invokes.Clear(); toStart.Clear();
            nextKeys.Clear(); nextTouches.Clear(); keys.Clear(); touches = new UnityEngine.Touch[0];
            Physics.Reset(); Errors.Clear();
            building = false; pendingScene = null; CurrentScene = null; stamps = 0; frame = 0;
            time = unscaled = sinceLoad = 0; deltaTime = 0; timeScale = 1f;
            Input.multiTouchEnabled = false; AudioListener.volume = 1f;
        }

        // ---- the frame ----

        public static void Frame()
        {
            frame++;
            keys = new HashSet<string>(nextKeys); nextKeys.Clear();
            touches = nextTouches.ToArray(); nextTouches.Clear();
            // Each frame runs exactly one FixedUpdate and one physics step, both of this same
            // length, 0.02 × timeScale. Unity keeps its fixed step at fixedDeltaTime and runs zero
            // or several fixed steps per frame as scaled time allows.
            double step = Step0 * (double)timeScale;   // summed in double so that waits stay exact
            deltaTime = (float)step;
            time += step; sinceLoad += step; unscaled += Step0;

            StartPass();
            if (timeScale > 0)
            {
                foreach (var b in Running()) if (b.onEnabled && !b.destroyed) Call(b, "FixedUpdate");
                Physics.Step(deltaTime);
                StartPass();
            }
            foreach (var b in Running()) if (b.onEnabled && !b.destroyed) Call(b, "Update");
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.waitFor == null && frame >= c.readyFrame && time + Eps >= c.resumeAt) Run(c);
            foreach (var inv in invokes.ToArray())
            {
                if (!inv.b) { invokes.Remove(inv); continue; }
                if (frame < inv.frame || time + Eps < inv.due) continue;
                invokes.Remove(inv);
                if (Method(inv.b.GetType(), inv.method) == null) LogError($"Trying to Invoke method: {inv.b.GetType().Name}.{inv.method} couldn't be called.");
                else Call(inv.b, inv.method);
            }
            EndOfFrame();
            keys.Clear();
            touches = new UnityEngine.Touch[0];
        }

        /// <summary>Started behaviours that are enabled on live objects, in creation order.</summary>
        static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (var g in all)
                if (g.Live)
                    foreach (var c in g.components) if (c is MonoBehaviour b && b.onEnabled && b.started) list.Add(b);
            return list;
        }

        /// <summary>Start for the behaviours enabled since the last pass that have not started yet.</summary>
        static void StartPass()
        {
            while (toStart.Count > 0)
            {
                var todo = toStart.ToArray();
                toStart.Clear();
                foreach (var b in todo)
                    if (b.onEnabled && !b.destroyed && !b.started) { b.started = true; Call(b, "Start"); }
            }
        }

        /// <summary>Due destroys, then a requested scene load.</summary>
        static void EndOfFrame()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = destroys.FindAll(d => time + Eps >= d.due);
                if (due.Count > 0)
                {
                    destroys.RemoveAll(d => due.Contains(d));
                    foreach (var d in due) DestroyNow(d.obj);
                    all.RemoveAll(g => g.destroyed);
                }
                else if (pendingScene != null)
                {
                    string name = pendingScene;
                    pendingScene = null;
                    LoadNow(name);
                }
                else return;
            }
        }

        internal static void RequestLoad(string name) => pendingScene = name;

        static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) { LogError($"Scene '{name}' couldn't be loaded: it is not registered."); return; }
            foreach (var g in all.ToArray())
                if (!g.destroyed && g.InScene && g.transform.parentT == null && !g.keepOnLoad) DestroyNow(g);
            destroys.RemoveAll(d => !d.obj);
            all.RemoveAll(g => g.destroyed || !g.InScene);
            sinceLoad = 0;
            CurrentScene = name;
            building = true;
            try { build(); } catch (Exception e) { LogException(e); } finally { building = false; }
            foreach (var g in all.ToArray())
                if (g.Live)
                    foreach (var c in g.components.ToArray()) if (c is MonoBehaviour b) Refresh(b);
        }

        // ---- objects ----

        internal static void Register(GameObject g)
        {
            g.stamp = ++stamps;
            all.Add(g);
        }

        internal static void Stamp(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            g.stamp = ++stamps;
            foreach (var t in g.transform.children) Stamp(t.go);
        }

        /// <summary>Brings a behaviour's callbacks in line with its state: Awake once when its object is live,
        /// OnEnable / OnDisable as it becomes running or not; coroutines stop when its object is inactive.</summary>
        internal static void Refresh(MonoBehaviour b)
        {
            if (building || b.destroyed) return;
            if (b.go.Live && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
            bool run = !b.destroyed && b.enabled && b.go.Live;
            if (run && !b.onEnabled)
            {
                b.onEnabled = true;
                if (!b.started) toStart.Add(b);
                Call(b, "OnEnable");
            }
            else if (!run && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
            if (!b.go.Live) StopCos(b);
        }

        /// <summary>After an object's activity may have changed (SetActive, SetParent): refresh it and its children.</summary>
        internal static void Sync(GameObject g)
        {
            if (building || g.destroyed) return;
            foreach (var c in g.components.ToArray())
            {
                if (c is MonoBehaviour b) Refresh(b);
                else if (c is Collider col && !g.Live) col.gen++;
            }
            foreach (var t in g.transform.children.ToArray()) Sync(t.go);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj) destroys.Add((obj, time + t));
        }

        /// <summary>
        /// No OnDestroy is sent to a destroyed object's or component's behaviours, while Unity
        /// calls it after OnDisable.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                if (g.destroyed) return;
                Disable(g);
                Kill(g);
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (obj is Component c && !(c is Transform) && !c.destroyed)
            {
                if (c is MonoBehaviour b && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
                c.destroyed = true;
                c.go.components.Remove(c);
                if (c is MonoBehaviour m) StopCos(m);
            }
        }

        static void Disable(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour b && b.onEnabled && !b.destroyed) { b.onEnabled = false; Call(b, "OnDisable"); }
            foreach (var t in g.transform.children.ToArray()) Disable(t.go);
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b) StopCos(b);
            }
            foreach (var t in g.transform.children) Kill(t.go);
        }

        // ---- Instantiate ----

        static readonly object Skip = new object();

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null) throw new ArgumentException("Only GameObjects and components can be instantiated.");
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject root = CloneTree(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = position ?? src.transform.position;
            root.transform.localRotation = rotation ?? src.transform.rotation;
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            Sync(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, active = s.active };
            Transform t = g.transform, st = s.transform;
            map[s] = g;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (var c in s.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);   // field initialisers run
                n.go = g;
                g.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var ch in st.children.ToArray()) CloneTree(ch.go, t, map, pairs);
            return g;
        }

        /// <summary>Unity's serialised fields: public (or any field of an engine type), not static, const,
        /// readonly or [NonSerialized].</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields count only when their class is in the same assembly as Host,
                    // and SerializeField is never looked at; Unity copies a private field only
                    // when it carries SerializeField.
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || t.Assembly == typeof(Host).Assembly)) continue;
                    object v = CopyValue(f.GetValue(from), map);
                    if (v != Skip) f.SetValue(to, v);
                }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType) return v;
            if (v is Array a)
            {
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map); n.SetValue(e == Skip ? null : e, i); }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) { var e = CopyValue(x, map); n.Add(e == Skip ? null : e); }
                return n;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(v is Delegate))
            {
                var n = Activator.CreateInstance(t, true);
                CopyFields(v, n, map);
                return n;
            }
            return Skip;   // Unity does not serialise it: the clone keeps its own initial value
        }

        // ---- calling scripts ----

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            return methods[(type, name)] = found;
        }

        /// <summary>Calls the method if the behaviour has it; an exception is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return;
            try
            {
                object r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null);
                if (r is IEnumerator e) StartCo(b, e);
            }
            catch (Exception e) { LogException(e); }
        }

        internal static void Send(GameObject g, string name, object arg, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && Method(b.GetType(), name) != null) { received = true; Call(b, name, arg); }
            if (!received && options == SendMessageOptions.RequireReceiver)
                LogError($"SendMessage {name} has no receiver! (object '{g.name}')");
        }

        static void LogException(Exception e) => LogError(e.ToString());

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCo(MonoBehaviour b, IEnumerator routine)
        {
            if (!b.go.Live)
            {
                LogError($"Coroutine couldn't be started because the game object '{b.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, routine = routine };
            coroutines.Add(c);
            Run(c);
            return c;
        }

        /// <summary>Runs the coroutine up to its next yield and records what it waits for.</summary>
        static void Run(Coroutine c)
        {
            while (true)
            {
                object y;
                try
                {
                    if (!c.routine.MoveNext()) { Finish(c); return; }
                    y = c.routine.Current;
                }
                catch (Exception e) { LogException(e); c.done = true; coroutines.Remove(c); return; }
                if (c.done) return;   // stopped from inside
                if (y is Coroutine inner)
                {
                    if (inner.done) continue;
                    c.waitFor = inner;
                    inner.waiters.Add(c);
                    return;
                }
                // Any yield besides a Coroutine or WaitForSeconds resumes after the next frame's
                // Update; in Unity, WaitForEndOfFrame resumes at the end of the same frame and
                // WaitForFixedUpdate after the next physics step.
                c.readyFrame = frame + 1;
                c.resumeAt = y is WaitForSeconds w ? time + w.seconds : 0;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
            foreach (var w in c.waiters)
                if (!w.done) { w.waitFor = null; Run(w); }
        }

        internal static void StopCos(MonoBehaviour b)
        {
            foreach (var c in coroutines.ToArray())
                if (c.owner == (object)b) { c.done = true; coroutines.Remove(c); }
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float t) => invokes.Add((b, method, time + t, frame + 1));
    }
}
