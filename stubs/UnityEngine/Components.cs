// Stand-in for Unity's Component, Behaviour, Transform and RectTransform: the object tree, paths and plain transform math.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.t; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched as well, whereas Unity's GetComponentInParent skips
            // inactive GameObjects by default.
            for (Transform x = transform; x != null; x = x._parent)
                foreach (Component c in x.go.comps)
                    if (!c.destroyed && c is T) return (T)(object)c;
            return default(T);
        }
        internal virtual void Cloned() { }
        internal virtual void Tick(float dt) { }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set { if (on != value) { on = value; EngineHost.EnabledChanged(this); } }
        }
        public bool isActiveAndEnabled { get { return on && go.activeInHierarchy; } }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> kids = new List<Transform>();
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            Vector3 wp = position;
            Quaternion wr = rotation;
            GameObject oldRoot = root.go;
            if (_parent != null) _parent.kids.Remove(this);
            else EngineHost.roots.Remove(go);
            _parent = p;
            if (p != null) p.kids.Add(this);
            else
            {
                go.inScene = oldRoot.inScene;
                if (go.inScene) EngineHost.roots.Add(go);
            }
            // Only world position and rotation are kept and localScale is left as it was. Unity's
            // SetParent with worldPositionStays also changes localScale to keep the world scale.
            if (worldPositionStays) { position = wp; rotation = wr; }
            EngineHost.Refresh(go);
        }

        internal Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return kids.Count; } }
        public Transform GetChild(int index) { return kids[index]; }
        public void SetAsFirstSibling()
        {
            if (_parent == null) return;
            _parent.kids.Remove(this);
            _parent.kids.Insert(0, this);
        }

        // The child at the path "A/B"; where there is none, an empty object of that name is made there.
        public Transform Find(string n)
        {
            Transform x = this;
            foreach (string seg in n.Split('/'))
            {
                if (seg.Length == 0) continue;
                Transform c = x.kids.Find(k => k.name == seg);
                if (c == null)
                {
                    // Unity's Find returns null for a missing child; this stub goes on from the
                    // created object and so never returns null.
                    c = new GameObject(seg, false).t;
                    c.SetParent(x, false);
                }
                x = c;
            }
            return x;
        }
        public Transform FindChild(string n) { return Find(n); }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

        Vector3 Point(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return _parent == null ? v : _parent.Point(v);
        }
        Vector3 InversePoint(Vector3 w)
        {
            Vector3 v = Quaternion.Inverse(lr) * ((_parent == null ? w : _parent.InversePoint(w)) - lp);
            return new Vector3(ls.x == 0 ? 0 : v.x / ls.x, ls.y == 0 ? 0 : v.y / ls.y, ls.z == 0 ? 0 : v.z / ls.z);
        }

        public Vector3 position
        {
            get { return _parent == null ? lp : _parent.Point(lp); }
            set { lp = _parent == null ? value : _parent.InversePoint(value); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? lr : _parent.rotation * lr; }
            set { lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Rotate(float xAngle, float yAngle, float zAngle) { lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        internal virtual void CopyFrom(Transform s) { lp = s.lp; lr = s.lr; ls = s.ls; }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        internal override void CopyFrom(Transform s)
        {
            base.CopyFrom(s);
            sizeDelta = ((RectTransform)s).sizeDelta;
        }
    }
}
