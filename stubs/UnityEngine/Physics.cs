// Stand-in for the Unity engine (not Unity's code): plain physics. Bodies move by their velocity,
// with no gravity and no contacts; colliders are boxes; triggers and raycasts work on their bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float mass = 1f;

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += force / mass * Time.deltaTime;
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Vector3 size { get { return extents * 2; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
    }

    /// <summary>A box: center and size in the object's own axes.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>The world box around the turned box.</summary>
        public Bounds bounds
        {
            get
            {
                Quaternion r = transform.rotation;
                Vector3 h = size / 2, ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
                Vector3 e = new Vector3(
                    Math.Abs(ax.x) * h.x + Math.Abs(ay.x) * h.y + Math.Abs(az.x) * h.z,
                    Math.Abs(ax.y) * h.x + Math.Abs(ay.y) * h.y + Math.Abs(az.y) * h.z,
                    Math.Abs(ax.z) * h.x + Math.Abs(ay.z) * h.y + Math.Abs(az.z) * h.z);
                return new Bounds { center = transform.position + r * center, extents = e };
            }
        }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>())
                        return t.GetComponent<Rigidbody>();
                return null;
            }
        }
    }

    /// <summary>A wheel that is grounded when a collider lies within its radius below it.</summary>
    public class WheelCollider : Component
    {
        public float radius = 0.5f;
        public float motorTorque;

        public bool isGrounded { get { return Physics.Raycast(transform.position, -Vector3.up, radius + 0.05f); } }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return PlayerLoop.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
                .Where(c => c.enabled).ToList();
        }

        /// <summary>Moves the bodies, then sends OnTriggerEnter / OnTriggerExit to both objects when a
        /// trigger starts or stops overlapping another collider of another body.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody rb in PlayerLoop.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (rb.isKinematic)
                    continue;
                rb.transform.position += rb.velocity * deltaTime;
                if (rb.angularVelocity != Vector3.zero)
                    rb.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * deltaTime * Mathf.Rad2Deg, rb.angularVelocity) * rb.rotation;
            }

            List<Collider> colliders = Colliders();
            Rigidbody[] bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if ((a.isTrigger || b.isTrigger) && (ra || rb) && ra != rb && Overlap(a.bounds, b.bounds))
                        now.Add((a, b));
                }
            }
            foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p)).ToList())
                SendPair("OnTriggerEnter", a, b);
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)).ToList())
            {
                if (a && b && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    SendPair("OnTriggerExit", a, b);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void SendPair(string message, Collider a, Collider b)
        {
            foreach (MonoBehaviour mb in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                PlayerLoop.Send(mb, message, b);
            foreach (MonoBehaviour mb in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                PlayerLoop.Send(mb, message, a);
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Raycast(origin, direction, out RaycastHit hit, maxDistance, ~0);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, Mathf.Infinity, ~0);
        }

        /// <summary>The nearest collider box on a layer in the mask; a box that the ray starts in is
        /// missed, as in the engine.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Bounds b = c.bounds;
                float near = 0, far = Mathf.Infinity;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Get(origin, axis), dir = Get(d, axis), lo = Get(b.min, axis), hi = Get(b.max, axis);
                    inside &= o > lo && o < hi;
                    if (Math.Abs(dir) < 1e-8f)
                    {
                        if (o < lo || o > hi)
                            far = -1;
                        continue;
                    }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (inside || near > far || near > best)
                    continue;
                best = near;
                hitInfo = new RaycastHit { transform = c.transform, collider = c, point = origin + d * near, distance = near };
            }
            return hitInfo.collider != null;
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
    }
}
