// Stand-in for Unity's player loop: the part of the engine that the console host (stubs/Player) and the tests drive.
// The host fills Scenes (name -> builds the scene with new GameObject/AddComponent/SetActive; Awake/OnEnable run once the
// builder returns) and Prefabs (Resources path -> fills the blank prefab; an Animator there gets a shared
// `new RuntimeAnimatorController(name, clips...)` with `Map(parameter, clip)` and `defaultState`), calls
// SceneManager.LoadScene, then Step(seconds) once per frame. Input comes through Input.SetMouse/SetMousePosition/
// SetKeyDown/SetTouches and ETCInput.SetAxis; a click is `button.onClick.Invoke()` / `etcButton.onDown.Invoke()`
// (a listener's exception reaches the caller, as Unity's event system it should log it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;

namespace UnityEngine
{
    // Stand-in only: the part of Unity that the console host (stubs/Player) and the tests drive.
    public static class EngineHost
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        public static readonly Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>(StringComparer.OrdinalIgnoreCase);
        public static readonly Dictionary<string, string> Hosts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> all = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Call> invokes = new List<Call>();
        static readonly List<KeyValuePair<double, Object>> doomed = new List<KeyValuePair<double, Object>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int prefabDepth, deferDepth;
        internal static string pendingScene;
        internal static AsyncOperation pendingOp;
        static double fixedTime;

        internal class Call { public MonoBehaviour mb; public string method; public double at; public float rate; }

        static EngineHost()
        {
            foreach (string pair in (Environment.GetEnvironmentVariable("UNITY_HOSTS") ?? "").Split(';'))
            {
                int i = pair.IndexOf('=');
                if (i > 0) Hosts[pair.Substring(0, i).Trim()] = pair.Substring(i + 1).Trim();
            }
        }

        // "host:port" as this machine should reach it: the Hosts entry, else any non-loopback host becomes 127.0.0.1.
        public static string MapAddress(string hostPort)
        {
            string m;
            if (Hosts.TryGetValue(hostPort, out m)) return m;
            int i = hostPort.LastIndexOf(':');
            string h = hostPort.Substring(0, i).Trim('[', ']');
            IPAddress ip;
            bool loopback = h.Equals("localhost", StringComparison.OrdinalIgnoreCase) || IPAddress.TryParse(h, out ip) && IPAddress.IsLoopback(ip);
            return loopback ? hostPort : "127.0.0.1" + hostPort.Substring(i);
        }

        public static IEnumerable<GameObject> Roots { get { return roots.Where(g => !g.destroyed).ToList(); } }

        public static string PathOf(Transform t) { return t._parent == null ? t.name : PathOf(t._parent) + "/" + t.name; }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            Time.frameCount++;
            LoadPendingScene();
            Input.NextFrame();
            RunStarts();
            // Unity limits this catch-up with Time.maximumDeltaTime; there is no limit here. With
            // a fixedDeltaTime of 0.02, Step(1) runs FixedUpdate and Physics.Step 50 times in that
            // one frame.
            while (fixedTime + Time.fixedDeltaTime <= Time.now + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.deltaTime = deltaTime;
                RunStarts();
            }
            // Only FixedUpdate and Update are broadcast, so unlike Unity this loop never calls
            // LateUpdate or OnGUI.
            Broadcast("Update");
            foreach (Component c in all.ToArray())
                if (!c.destroyed && c.go.live) c.Tick(deltaTime);
            ResumeCoroutines();
            RunInvokes();
            foreach (KeyValuePair<double, Object> d in doomed.ToArray())
            {
                if (d.Key > Time.now + 1e-6) continue;
                doomed.Remove(d);
                DestroyNow(d.Value);
            }
            all.RemoveAll(c => c.destroyed);
        }

        public static void Quit()
        {
            foreach (Component c in all.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed && mb.go.live) Invoke(mb, "OnApplicationQuit");
        }

        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) DestroyNow(g);
            roots.Clear();
            all.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            pendingScene = null;
            pendingOp = null;
            prefabDepth = deferDepth = 0;
            Time.now = fixedTime = 0;
            Time.frameCount = 0;
            Time.deltaTime = 0;
            Input.Reset();
            ETCInput.axes.Clear();
            Resources.cache.Clear();
            Physics.Reset();
            Camera.shared = null;
        }

        static void LoadPendingScene()
        {
            if (pendingScene == null) return;
            string n = pendingScene;
            AsyncOperation op = pendingOp;
            pendingScene = null;
            pendingOp = null;
            Action build;
            if (!Scenes.TryGetValue(n, out build))
            {
                Debug.LogError("Scene '" + n + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject g in roots.ToArray()) DestroyNow(g);
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            foreach (GameObject g in roots.ToArray()) Refresh(g);
            if (op != null) op.isDone = true;
        }

        // Life cycle: Awake/OnEnable/OnDisable follow the object's active state.
        internal static void Refresh(GameObject g)
        {
            if (deferDepth > 0) return;
            Transform p = g.t._parent;
            Apply(g, p == null ? g.inScene && roots.Contains(g) : p.go.live);
        }

        static void Apply(GameObject g, bool parentActive)
        {
            bool act = parentActive && g.self && !g.destroyed;
            if (act != g.live)
            {
                g.live = act;
                foreach (Component c in g.comps.ToArray())
                {
                    if (g.live != act) break;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    if (act) Wake(mb);
                    else Sleep(mb);
                }
            }
            foreach (Transform k in g.t.kids.ToArray())
                if (k._parent == g.t) Apply(k.go, g.live);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Placeholders(mb);
                Invoke(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnabled && mb.go.live && !mb.destroyed)
            {
                mb.onEnabled = true;
                Invoke(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)mb) co.done = true;
            if (!mb.onEnabled) return;
            mb.onEnabled = false;
            Invoke(mb, "OnDisable");
        }

        internal static void Added(Component c)
        {
            all.Add(c);
            if (c is MonoBehaviour mb && c.go.live && deferDepth == 0) Wake(mb);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.awoken || !mb.go.live || mb.destroyed) return;
            if (mb.enabled) Wake(mb);
            else if (mb.onEnabled)
            {
                mb.onEnabled = false;
                Invoke(mb, "OnDisable");
            }
        }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (Component c in all.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.started || !mb.onEnabled || !mb.go.live || mb.destroyed) continue;
                    mb.started = any = true;
                    if (Invoke(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                }
            }
        }

        static void Broadcast(string method)
        {
            foreach (Component c in all.ToArray())
                if (c is MonoBehaviour mb && mb.started && mb.onEnabled && mb.go.live && !mb.destroyed) Invoke(mb, method);
        }

        // Calls a method by name (any visibility) with these arguments, as Unity's messages do; errors are logged.
        internal static object Invoke(Component target, string name, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return null;
        }

        internal static MethodInfo Method(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t.Assembly != typeof(EngineHost).Assembly; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            return methods[key] = m;
        }

        // The editor's wiring: public engine-object fields still empty at Awake get blank placeholders.
        static void Placeholders(MonoBehaviour mb)
        {
            Assembly engine = typeof(EngineHost).Assembly;
            // Only public fields are walked. A private [SerializeField] field is left as the
            // script set it, although Unity's serializer handles those fields too.
            for (Type t = mb.GetType(); t.Assembly != engine; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    object v = f.GetValue(mb);
                    if (ft.IsArray && ft.GetElementType().Assembly == engine && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                    {
                        if (v == null) f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0));
                        continue;
                    }
                    // The serializer also fills a [Serializable] class field with a default instance.
                    if (v == null && ft.IsClass && ft.Assembly == t.Assembly && ft.IsSerializable && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        f.SetValue(mb, Activator.CreateInstance(ft));
                        continue;
                    }
                    if (ft.Assembly != engine || !typeof(Object).IsAssignableFrom(ft) || ft.IsAbstract || (v as Object)) continue;
                    // Unity leaves an unassigned reference null. Here a GameObject field gets the
                    // child named after the field, which Find creates when it is missing. A
                    // Component field gets GetComponent of the field's type on that child. Any
                    // other non-abstract engine object gets a new blank instance named after the
                    // field.
                    if (ft == typeof(GameObject)) v = mb.transform.Find(f.Name).go;
                    else if (typeof(Component).IsAssignableFrom(ft)) v = mb.transform.Find(f.Name).go.GetComponent(ft);
                    else
                    {
                        Object a = (Object)Activator.CreateInstance(ft, true);
                        a.name = f.Name;
                        v = a;
                    }
                    f.SetValue(mb, v);
                }
        }

        // Coroutines: the first step runs at once, then one step whenever what it waits for is done.
        internal static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    break;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = y;
                co.frame = Time.frameCount;
                co.until = Time.now + (y is WaitForSeconds w ? w.seconds : 0);
                return;
            }
            co.done = true;
        }

        static void ResumeCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed || !co.owner.go.live)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    continue;
                }
                object y = co.wait;
                bool ready = co.frame < Time.frameCount && Time.now + 1e-6 >= co.until;
                if (y is WWW www) ready = www.isDone;
                else if (y is AsyncOperation op) ready = op.isDone;
                else if (y is Coroutine sub) ready = sub.done;
                if (!ready) continue;
                Advance(co);
                if (co.done) coroutines.Remove(co);
            }
        }

        static void RunInvokes()
        {
            while (true)
            {
                invokes.RemoveAll(c => c.mb.destroyed);
                Call due = null;
                foreach (Call c in invokes)
                    if (c.at <= Time.now + 1e-6 && (due == null || c.at < due.at)) due = c;
                if (due == null) return;
                if (due.rate > 0) due.at += due.rate;
                else invokes.Remove(due);
                if (Method(due.mb.GetType(), due.method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + due.mb.GetType().Name + "." + due.method + " couldn't be called.");
                else Invoke(due.mb, due.method);
            }
        }

        // Destroy: OnDisable and OnDestroy, then the object leaves the tree.
        internal static void QueueDestroy(Object o, float t) { doomed.Add(new KeyValuePair<double, Object>(Time.now + t, o)); }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                Kill(g);
                if (g.t._parent != null) g.t._parent.kids.Remove(g.t);
                roots.Remove(g);
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) End(mb);
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Kill(GameObject g)
        {
            foreach (Component c in g.comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) End(mb);
            foreach (Transform k in g.t.kids.ToArray()) Kill(k.go);
            foreach (Component c in g.comps) c.destroyed = true;
            g.destroyed = true;
            g.live = false;
        }

        static void End(MonoBehaviour mb)
        {
            if (mb.onEnabled)
            {
                mb.onEnabled = false;
                Invoke(mb, "OnDisable");
            }
            if (mb.awoken) Invoke(mb, "OnDestroy");
        }

        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> list = roots.Where(g => !g.destroyed).ToList();
            for (int i = 0; i < list.Count; i++)
                foreach (Transform k in list[i].t.kids) list.Add(k.go);
            return list;
        }

        // Instantiate: a deep copy of the tree; component fields that point into the copied tree point into the clone.
        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                Object a = original.CopyRaw();
                a.name = original.name + "(Clone)";
                return a;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root;
            deferDepth++;
            try
            {
                root = Copy(src, map, true);
                root.name = src.name + "(Clone)";
                foreach (Object k in map.Values.ToArray())
                    if (k is Component && !(k is Transform)) Remap(k, map);
                if (parent != null) root.t.SetParent(parent, false);
                else if (pos == null)
                {
                    root.t.position = src.t.position;
                    root.t.rotation = src.t.rotation;
                }
                if (pos != null)
                {
                    root.t.position = pos.Value;
                    root.t.rotation = rot.Value;
                }
            }
            finally { deferDepth--; }
            Refresh(root);
            return map[original];
        }

        static GameObject Copy(GameObject s, Dictionary<Object, Object> map, bool root)
        {
            GameObject g = new GameObject(s.name, root);
            g.self = s.self;
            g.tag = s.tag;
            g.t.CopyFrom(s.t);
            map[s] = g;
            map[s.t] = g.t;
            foreach (Component c in s.comps)
            {
                if (c is Transform || c.destroyed) continue;
                Component k = (Component)c.CopyRaw();
                k.go = g;
                k.Cloned();
                g.comps.Add(k);
                all.Add(k);
                map[c] = k;
            }
            foreach (Transform kid in s.t.kids) Copy(kid.go, map, false).t.SetParent(g.t, false);
            return g;
        }

        static void Remap(Object o, Dictionary<Object, Object> map)
        {
            // Every instance field is walked, private and non-serialized ones included, and list
            // and dictionary fields are rebuilt with mapped values. Unity's Instantiate carries
            // over only serialized fields and never copies a Dictionary.
            for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(o), m = v;
                    if (v is Object x) m = Map(x, map);
                    else if (v is Array arr)
                    {
                        Array copy = (Array)arr.Clone();
                        if (!arr.GetType().GetElementType().IsValueType)
                            for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
                        m = copy;
                    }
                    else if (v is UnityEngine.Events.UnityEventBase ev) m = ev.CopyFor(map);
                    else if ((v is IList || v is IDictionary) && v.GetType().GetConstructor(Type.EmptyTypes) != null)
                    {
                        m = Activator.CreateInstance(v.GetType());
                        if (v is IList list) foreach (object e in list) ((IList)m).Add(Map(e, map));
                        else foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)m).Add(e.Key, Map(e.Value, map));
                    }
                    if (!ReferenceEquals(m, v)) f.SetValue(o, m);
                }
        }

        internal static object Map(object v, Dictionary<Object, Object> map)
        {
            Object m;
            return v is Object x && map.TryGetValue(x, out m) ? m : v;
        }
    }
}
