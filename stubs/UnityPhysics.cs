// Stand-in for Unity's physics (part of the UnityEngine stand-in): bodies move by their velocity,
// with no gravity and no collision response; boxes are axis-aligned and report when they begin
// or stop to overlap; rays hit the nearest solid box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            var away = transform.position - explosionPosition;
            if (away.magnitude <= explosionRadius)
                velocity += away.normalized * (explosionForce * (1 - away.magnitude / explosionRadius));
        }

        /// <summary> The stand-in's bodies do not turn, so they have no inertia tensor to reset. </summary>
        public void ResetInertiaTensor() { }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 min => transform.position + center - size / 2;
        internal Vector3 max => transform.position + center + size / 2;

        internal bool Overlaps(BoxCollider other)
        {
            for (int i = 0; i < 3; i++)
                if (min[i] >= other.max[i] || other.min[i] >= max[i])
                    return false;
            return true;
        }
    }

    public class Collision { }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        internal static void Simulate(float deltaTime)
        {
            foreach (var body in Host.Live().OfType<Rigidbody>().Where(b => !b.isKinematic))
                body.transform.position += body.velocity * deltaTime;

            var boxes = Host.Live().OfType<BoxCollider>().ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    Rigidbody ra = a.GetComponent<Rigidbody>(), rb = b.GetComponent<Rigidbody>();
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool reported = trigger ? ra || rb : ra && !ra.isKinematic || rb && !rb.isKinematic;
                    if (a.gameObject == b.gameObject || !reported || !a.Overlaps(b))
                        continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                        Report(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
                Report(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Report(BoxCollider a, BoxCollider b, string message)
        {
            bool collision = message == "OnCollisionEnter";
            Host.Send(a.gameObject, message, collision ? new Collision() : b);
            Host.Send(b.gameObject, message, collision ? new Collision() : a);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = default;
            var dir = direction.normalized;
            bool hit = false;
            foreach (var box in Host.Live().OfType<BoxCollider>().Where(b => !b.isTrigger && (layerMask & 1 << b.gameObject.layer) != 0))
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float a = (box.min[i] - origin[i]) / dir[i], b = (box.max[i] - origin[i]) / dir[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near > 0 && near <= far && near <= maxDistance)
                {
                    maxDistance = near;
                    hitInfo.point = origin + dir * near;
                    hit = true;
                }
            }
            return hit;
        }
    }
}
