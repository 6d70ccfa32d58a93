// Plain stand-in for the Unity engine (namespace UnityEngine): a small physics of axis-aligned
// boxes. Colliders, rigidbodies moved by their velocity, raycasts, sphere overlaps and the trigger
// messages sent each fixed step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct Ray { public Vector3 origin, direction; }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider.transform;
    }

    public struct Bounds
    {
        public Vector3 min, max;
        public Bounds(Vector3 center, Vector3 size) { min = center - size / 2; max = center + size / 2; }
        public Vector3 center => (min + max) / 2;

        public Vector3 ClosestPoint(Vector3 p) => new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
        public bool Intersects(Bounds o) => min.x <= o.max.x && o.min.x <= max.x && min.y <= o.max.y && o.min.y <= max.y && min.z <= o.max.z && o.min.z <= max.z;
    }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);

        /// <summary>
        /// Rotation is left out of these bounds, while Unity's Collider.bounds encloses the rotated
        /// collider.
        /// </summary>
        protected Bounds Place(Bounds local)
        {
            Vector3 s = transform.localScale, p = transform.position;
            var abs = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            return new Bounds(p + Vector3.Scale(local.center, s), Vector3.Scale(local.max - local.min, abs));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => Place(new Bounds(center, size));
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public override Bounds bounds => Place(sharedMesh.bounds);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        /// <summary>An impulse on a body of mass 1.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
        public void AddRelativeForce(float x, float y, float z, ForceMode mode) => AddForce(transform.rotation * new Vector3(x, y, z), mode);
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["Ignore Raycast"] = 2 };
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        /// <summary>Project layers get numbers of their own from 8 on, in the order they are first named.</summary>
        public static int NameToLayer(string layerName)
        {
            // A name that is not defined gets a new layer number here, unlike Unity, which returns
            // -1 for it.
            if (!layers.TryGetValue(layerName, out int layer)) layers[layerName] = layer = 6 + layers.Count;
            return layer;
        }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders(int layerMask, QueryTriggerInteraction query) =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && !(c.isTrigger && query == QueryTriggerInteraction.Ignore)).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
            int layerMask = ~4, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (var c in Colliders(layerMask, queryTriggerInteraction))
            {
                Bounds b = c.bounds;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Axis(origin, axis), dir = Axis(d, axis), lo = Axis(b.min, axis), hi = Axis(b.max, axis);
                    if (Math.Abs(dir) < 1e-9f) { if (o < lo || o > hi) far = -1; continue; }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // A ray that starts inside a collider does not hit it.
                if (near <= far && near > 0 && near <= best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
                }
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction) =>
            Colliders(layerMask, queryTriggerInteraction).Where(c => Vector3.Distance(c.ClosestPoint(position), position) <= radius).ToArray();

        /// <summary>One fixed step: bodies move, and trigger messages go to both objects of each pair that touches.</summary>
        internal static void Step()
        {
            // Bodies move by velocity alone, with no gravity and no blocking by solid colliders,
            // unlike Unity, where a rigidbody falls by default.
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            var all = Colliders(~0, QueryTriggerInteraction.Collide);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && (a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>())
                        && a.bounds.Intersects(b.bounds))
                        now.Add((a, b));
                }
            foreach (var (a, b) in now) Message(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
                if (a && b && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) Message(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Message(Collider a, Collider b, string message)
        {
            if (a && b) a.gameObject.SendMessage(message, b);
            if (a && b) b.gameObject.SendMessage(message, a);
        }
    }
}
