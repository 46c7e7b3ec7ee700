// Stand-in for Unity's Object and GameObject: names, cloning, deferred destroy, the object tree and component lookup.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }

        internal Object() { }
        internal Object(string name) { _name = name; }

        internal Object CopyRaw()
        {
            Object o = (Object)MemberwiseClone();
            o.id = ++lastId;
            return o;
        }

        static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool la = Alive(a), lb = Alive(b);
            return la && lb ? ReferenceEquals(a, b) : la == lb;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return EngineHost.Clone(original, null, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return EngineHost.Clone(original, parent, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, null, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return EngineHost.Clone(original, parent, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)EngineHost.Clone(original, null, null, null); }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { if (Alive(obj)) EngineHost.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (Alive(obj)) EngineHost.DestroyNow(obj); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal readonly Transform t;
        internal bool self = true, live, inScene;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, EngineHost.prefabDepth == 0) { EngineHost.Refresh(this); }
        internal GameObject(string name, bool scene) : base(name)
        {
            // Every object gets a RectTransform here, where Unity gives a plain Transform except
            // to UI objects.
            t = new RectTransform { go = this };
            comps.Add(t);
            inScene = scene;
            if (scene) EngineHost.roots.Add(this);
        }

        public Transform transform { get { return t; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws for a tag not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && !destroyed && (t._parent == null ? inScene : t._parent.go.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            EngineHost.Refresh(this);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // When no live component matches, a concrete Component type is added and returned
            // here, unlike Unity, which returns null.
            return type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type) ? null : AddComponent(type);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in comps)
                if (!c.destroyed && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        /// <summary>
        /// Inactive children are searched too, and with no match GetComponent may add a component,
        /// unlike Unity's default, which skips inactive objects and returns null.
        /// </summary>
        public T GetComponentInChildren<T>() { return (T)(object)(Search(typeof(T)) ?? GetComponent(typeof(T))); }
        Component Search(Type type)
        {
            foreach (Component c in comps)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            foreach (Transform k in t.kids)
            {
                Component c = k.go.Search(type);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>
        /// Includes components on inactive children, unlike Unity's default without
        /// includeInactive.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            Collect(list);
            return list.ToArray();
        }
        void Collect<T>(List<T> list)
        {
            foreach (Component c in comps)
                if (!c.destroyed && c is T) list.Add((T)(object)c);
            foreach (Transform k in t.kids) k.go.Collect(list);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            EngineHost.Added(c);
            return c;
        }

        // Unity's Find: an object whose trailing path matches, active ones first; here inactive ones too, else one is made there.
        public static GameObject Find(string name)
        {
            string[] segs = name.Trim('/').Split('/');
            List<GameObject> all = EngineHost.SceneObjects();
            GameObject hit = Match(all, segs, true) ?? Match(all, segs, false);
            if (hit != null) return hit;
            GameObject first = Match(all, new[] { segs[0] }, true) ?? Match(all, new[] { segs[0] }, false) ?? new GameObject(segs[0]);
            return segs.Length == 1 ? first : first.t.Find(string.Join("/", segs, 1, segs.Length - 1)).go;
        }

        static GameObject Match(List<GameObject> all, string[] segs, bool active)
        {
            foreach (GameObject g in all)
            {
                if (active && !g.activeInHierarchy) continue;
                Transform x = g.t;
                int i = segs.Length - 1;
                while (i >= 0 && x != null && x.name == segs[i]) { x = x._parent; i--; }
                if (i < 0) return g;
            }
            return null;
        }
    }
}
