// Stand-in for Unity's navigation, kept plain: the square x, z in -50..50 is all walkable and agents walk straight.
using System;

namespace UnityEngine
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public struct NavMeshTriangulation
    {
        public Vector3[] vertices;
        public int[] indices;
    }

    public static class NavMesh
    {
        internal const float Edge = 50;

        internal static Vector3 Clamp(Vector3 p) { return new Vector3(Mathf.Clamp(p.x, -Edge, Edge), 0, Mathf.Clamp(p.z, -Edge, Edge)); }

        /// <summary>
        /// maxDistance and areaMask are ignored here, unlike Unity, which uses them to limit the
        /// search; the hit is clamped onto the square at y = 0.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = Clamp(sourcePosition) };
            return Math.Abs(sourcePosition.x) <= Edge && Math.Abs(sourcePosition.z) <= Edge;
        }

        public static NavMeshTriangulation CalculateTriangulation()
        {
            return new NavMeshTriangulation
            {
                vertices = new[] { new Vector3(-Edge, 0, -Edge), new Vector3(-Edge, 0, Edge), new Vector3(Edge, 0, Edge), new Vector3(Edge, 0, -Edge) },
                indices = new[] { 0, 1, 2, 0, 2, 3 }
            };
        }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool stopped;

        public float speed { get; set; } = 3.5f;
        public bool hasPath { get; private set; }
        public float remainingDistance
        {
            get
            {
                if (!hasPath) return 0;
                Vector3 d = target - transform.position;
                d.y = 0;
                return d.magnitude;
            }
        }

        /// <summary>
        /// Always returns true here, where Unity can return false when the destination fails.
        /// </summary>
        public bool SetDestination(Vector3 destination)
        {
            target = NavMesh.Clamp(destination);
            hasPath = true;
            return true;
        }
        public void Resume() { stopped = false; }
        public void Stop() { stopped = true; }
        public void ResetPath() { hasPath = false; }

        // Each frame: straight toward the destination at speed, facing the way it goes; arriving ends the path.
        internal override void Tick(float dt)
        {
            if (!enabled) hasPath = false;
            if (!hasPath || stopped) return;
            Vector3 p = transform.position, d = target - p;
            d.y = 0;
            float dist = d.magnitude, step = speed * dt;
            if (dist <= step)
            {
                transform.position = new Vector3(target.x, p.y, target.z);
                hasPath = false;
                return;
            }
            transform.rotation = Quaternion.LookRotation(d, Vector3.up);
            transform.position = p + d / dist * step;
        }
    }
}
