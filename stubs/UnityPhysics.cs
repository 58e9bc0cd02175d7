// Stand-in for the Unity engine's physics, as plain as src/ asks: axis-aligned boxes (rotation is
// not taken into account), a character controller that is pushed out of solid boxes and sends
// trigger messages, sphere checks and raycasts. As in the engine, which does not sync each
// transform change to the physics, a controller moves on from where its last Move left it: a
// position set on its transform in between lasts only if the controller is disabled and enabled.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public abstract class Collider : Component
    {
        public virtual bool enabled { get; set; } = true;
        public bool isTrigger;

        /// <summary>
        /// The world box, as its lowest and highest corners.
        /// </summary>
        internal abstract (Vector3 min, Vector3 max) Bounds { get; }

        public Vector3 ClosestPoint(Vector3 position)
        {
            var (min, max) = Bounds;
            return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
        }

        internal static (Vector3, Vector3) Box(Vector3 center, Vector3 halfSize) => (center - halfSize, center + halfSize);

        internal bool Overlaps(Collider other)
        {
            var (a, b) = (Bounds, other.Bounds);
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
        }

        /// <summary>
        /// Enabled colliders of active objects on the layers of the mask.
        /// </summary>
        internal static IEnumerable<Collider> All(int layerMask = ~0) => Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override (Vector3 min, Vector3 max) Bounds => Box(transform.position + Vector3.Scale(center, transform.lossyScale), Vector3.Scale(size, transform.lossyScale) / 2);
    }

    public class CharacterController : Collider
    {
        public float height = 2;
        public float radius = 0.5f;
        public Vector3 center = Vector3.zero;

        private List<Collider> triggers = new List<Collider>();

        public Vector3 velocity { get; private set; }

        /// <summary>
        /// Where the physics has the controller, as its last Move left it; null, so that the next
        /// Move starts from the transform, before the first Move and after enabled is set.
        /// </summary>
        private Vector3? physicsPosition;

        public override bool enabled
        {
            get => base.enabled;
            set
            {
                base.enabled = value;
                physicsPosition = null;
            }
        }

        /// <summary>
        /// The box of its radius and height around center.
        /// </summary>
        internal override (Vector3 min, Vector3 max) Bounds => Box(transform.position + center, new Vector3(radius, height / 2, radius));

        /// <summary>
        /// Moves, then leaves each solid box it overlaps along the axis of least overlap; then sends
        /// OnTriggerEnter to the triggers it came into and OnTriggerExit to those it left.
        /// </summary>
        public void Move(Vector3 motion)
        {
            var start = physicsPosition ?? transform.position;
            transform.position = start + motion;
            var others = All().Where(c => !c.transform.IsChildOf(transform)).ToList();
            foreach (var solid in others.Where(c => !c.isTrigger && Overlaps(c)))
            {
                var (a, b) = (Bounds, solid.Bounds);
                int axis = 0;
                float least = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float up = b.max[i] - a.min[i], down = b.min[i] - a.max[i];
                    float amount = up < -down ? up : down;
                    if (Math.Abs(amount) < Math.Abs(least))
                    {
                        least = amount;
                        axis = i;
                    }
                }

                var push = Vector3.zero;
                push[axis] = least;
                transform.position += push;
            }

            velocity = (transform.position - start) / Time.deltaTime;
            physicsPosition = transform.position;

            var now = others.Where(c => c.isTrigger && Overlaps(c)).ToList();
            foreach (var entered in now.Except(triggers))
            {
                entered.gameObject.SendMessage("OnTriggerEnter", this);
            }

            foreach (var left in triggers.Except(now).Where(c => c.gameObject.activeInHierarchy))
            {
                left.gameObject.SendMessage("OnTriggerExit", this);
            }

            triggers = now;
        }
    }

    public static class Physics
    {
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) => Collider.All(layerMask).Any(c => (c.ClosestPoint(position) - position).magnitude <= radius);

        /// <summary>
        /// Fills results with the boxes the ray enters within maxDistance, nearest first; a box the
        /// ray starts inside is not hit.
        /// </summary>
        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance, int layerMask)
        {
            var d = direction.normalized;
            var hits = Collider.All(layerMask).Select(c => (collider: c, distance: Entry(c.Bounds, origin, d))).Where(h => h.distance > 0 && h.distance <= maxDistance).OrderBy(h => h.distance).Take(results.Length).ToArray();
            for (int i = 0; i < hits.Length; i++)
            {
                results[i] = new RaycastHit { collider = hits[i].collider, point = origin + d * hits[i].distance, distance = hits[i].distance };
            }

            return hits.Length;
        }

        /// <summary>
        /// Where the ray enters the box, or -1 when it misses it or starts inside.
        /// </summary>
        private static float Entry((Vector3 min, Vector3 max) box, Vector3 origin, Vector3 d)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float t1 = (box.min[i] - origin[i]) / d[i], t2 = (box.max[i] - origin[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }

            return near <= far && near > 0 ? near : -1;
        }
    }
}
