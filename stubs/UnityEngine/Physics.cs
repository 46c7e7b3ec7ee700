// Stand-in for Unity's physics, kept plain: gravity, velocity, the ground plane y = 0, sphere/capsule contacts and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        internal Vector3 force;
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1;
        public bool useGravity { get; set; } = true;
        public void AddForce(Vector3 f) { force += f; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        internal virtual Vector3 Center { get { return transform.position; } }
        internal virtual float Half { get { return 0; } }
        internal virtual float Radius { get { return 0; } }
        internal virtual bool Solid { get { return false; } }

        internal virtual float Cast(Ray ray)
        {
            // the shape as a sphere
            float r = Math.Max(Radius, Half + Radius);
            Vector3 oc = ray.origin - Center;
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
            if (!Solid || disc < 0) return -1;
            float t = -b - (float)Math.Sqrt(disc);
            // A ray starting inside the shape reports a hit at distance 0 here, while Unity's
            // raycasts skip colliders that contain the ray's origin.
            return t >= 0 ? t : c <= 0 ? 0 : -1;
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            float t = Cast(ray);
            hitInfo = t >= 0 && t <= maxDistance ? new RaycastHit { point = ray.GetPoint(t), collider = this } : new RaycastHit();
            return hitInfo.collider != null;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }
        internal override Vector3 Center { get { return transform.position + center; } }
        internal override float Radius { get { return radius; } }
        internal override bool Solid { get { return true; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public Vector3 center { get; set; }
        internal override Vector3 Center { get { return transform.position + center; } }
        internal override float Half { get { return Math.Max(0, height / 2 - radius); } }
        internal override float Radius { get { return radius; } }
        internal override bool Solid { get { return true; } }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        internal override float Cast(Ray ray)
        {
            float best = -1;
            if (sharedMesh == null) return best;
            Vector3[] v = sharedMesh.vertices;
            int[] tri = sharedMesh.triangles;
            // Only the position is applied to the mesh, and rotation and scale are ignored, unlike
            // Unity, which uses the whole transform.
            Vector3 p = transform.position;
            for (int i = 0; i + 2 < tri.Length; i += 3)
            {
                Vector3 a = v[tri[i]] + p, e1 = v[tri[i + 1]] + p - a, e2 = v[tri[i + 2]] + p - a;
                Vector3 h = Vector3.Cross(ray.direction, e2);
                float det = Vector3.Dot(e1, h);
                if (Math.Abs(det) < 1e-7f) continue;
                Vector3 s = ray.origin - a;
                float u = Vector3.Dot(s, h) / det;
                Vector3 q = Vector3.Cross(s, e1);
                float w = Vector3.Dot(ray.direction, q) / det, t = Vector3.Dot(e2, q) / det;
                if (u >= 0 && w >= 0 && u + w <= 1 && t >= 0 && (best < 0 || t < best)) best = t;
            }
            return best;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        const float Gravity = -9.81f, Skin = 1e-3f;
        static readonly HashSet<long> ignored = new HashSet<long>();
        static HashSet<long> touching = new HashSet<long>();
        static Collider ground;

        static long Key(Collider a, Collider b) { return Math.Min(a.id, b.id) * 0x100000000L + Math.Max(a.id, b.id); }

        static Collider Ground
        {
            get
            {
                if (!ground) ground = new GameObject("Ground", false).AddComponent<Collider>();
                return ground;
            }
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2) { ignored.Add(Key(collider1, collider2)); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Live())
            {
                float t = c.Cast(ray);
                if (t >= 0 && t < best) { best = t; hitInfo = new RaycastHit { point = ray.GetPoint(t), collider = c }; }
            }
            if (ray.direction.y != 0)
            {
                float t = -ray.origin.y / ray.direction.y;
                if (t >= 0 && t < best) { best = t; hitInfo = new RaycastHit { point = ray.GetPoint(t), collider = Ground }; }
            }
            return hitInfo.collider != null;
        }

        static List<Collider> Live() { return EngineHost.all.OfType<Collider>().Where(c => !c.destroyed && c.enabled && c.go.live && c != (object)ground).ToList(); }

        static float Bottom(GameObject g)
        {
            float y = g.transform.position.y;
            foreach (Component c in g.comps)
                if (c is Collider k && k.enabled && k.Solid) y = Math.Min(y, k.Center.y - k.Half - k.Radius);
            return y;
        }

        static bool Touch(Collider a, Collider b)
        {
            Vector3 pa = a.Center, pb = b.Center;
            // Capsules are taken as upright segments whatever the object's rotation, unlike Unity,
            // which follows the capsule's orientation.
            float dy = Math.Max(0, Math.Abs(pa.y - pb.y) - a.Half - b.Half), dx = pa.x - pb.x, dz = pa.z - pb.z, r = a.Radius + b.Radius;
            return dx * dx + dy * dy + dz * dz <= r * r;
        }

        // One fixed step: move the bodies, stop them at the ground, and send OnCollisionEnter for each new contact.
        internal static void Step(float dt)
        {
            List<Collider> cols = Live();
            HashSet<long> now = new HashSet<long>();
            foreach (Rigidbody rb in EngineHost.all.OfType<Rigidbody>().Where(r => !r.destroyed && r.go.live).ToList())
            {
                Vector3 v = rb.velocity + rb.force / rb.mass * dt;
                rb.force = Vector3.zero;
                if (rb.useGravity) v.y += Gravity * dt;
                Transform t = rb.transform;
                t.position += v * dt;
                float bottom = Bottom(rb.go);
                if (bottom < 0)
                {
                    t.position += new Vector3(0, -bottom, 0);
                    if (v.y < 0) v.y = 0;
                }
                rb.velocity = v;
                // Contacts are only detected here: bodies are never pushed apart and pass through
                // each other, where Unity separates them; only the ground at y = 0 stops a fall.
                foreach (Collider a in cols)
                {
                    if (a.go != rb.go || !a.Solid) continue;
                    if (bottom <= Skin) Contact(now, a, Ground);
                    foreach (Collider b in cols)
                        if (b.go != rb.go && b.Solid && !ignored.Contains(Key(a, b)) && Touch(a, b)) Contact(now, a, b);
                }
            }
            touching = now;
        }

        static void Contact(HashSet<long> now, Collider a, Collider b)
        {
            long k = Key(a, b);
            if (!now.Add(k) || touching.Contains(k)) return;
            Send(a, b);
            Send(b, a);
        }

        /// <summary>
        /// Only OnCollisionEnter is sent here; there are no OnCollisionStay, OnCollisionExit or
        /// trigger messages, unlike Unity.
        /// </summary>
        static void Send(Collider to, Collider other)
        {
            foreach (Component c in to.go.comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && to.go.live)
                    EngineHost.Invoke(mb, "OnCollisionEnter", new Collision { gameObject = other.go });
        }

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
            ground = null;
        }
    }
}
