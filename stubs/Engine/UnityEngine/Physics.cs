// Stand-in for 3D physics: box colliders, CharacterController's capsule, Rigidbody moved by
// frames (forces, gravity while not kinematic), and Physics.CapsuleCastAll against the boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    /// <summary>A unit box around the object's position, scaled with it.</summary>
    public class BoxCollider : Collider
    {
        internal Bounds WorldBounds
        {
            get { return new Bounds { center = transform.position, size = transform.lossyScale }; }
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float height = 2f;
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }

        public Rigidbody rigidbody
        {
            get { return collider != null ? collider.GetComponent<Rigidbody>() : null; }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public Vector3 velocity = Vector3.zero;

        /// <summary>
        /// The position is ignored, so no spin is added, unlike Unity, which also applies the
        /// torque the force makes about the centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            if (!isKinematic)
                velocity += force / mass * Time.fixedDeltaTime;
        }

        internal void Step(float deltaTime)
        {
            if (isKinematic)
                return;
            if (useGravity)
                velocity += Physics.gravity * deltaTime;
            transform.position += velocity * deltaTime;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>The boxes the capsule (point1, point2, radius) meets sweeping maxDistance along direction.</summary>
        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance)
        {
            Vector3 d = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (BoxCollider box in EngineLoop.FindObjectsOfType(typeof(BoxCollider)))
            {
                Bounds b = box.WorldBounds;
                Vector3 min = b.center - b.size / 2f - Vector3.one * radius, max = b.center + b.size / 2f + Vector3.one * radius;
                // The swept volume: the capsule's segment moved along the direction, against the grown box.
                for (int step = 0; step <= 10; ++step)
                {
                    float along = maxDistance * step / 10f;
                    Vector3 p = Vector3.Lerp(point1, point2, 0.5f) + d * along;
                    float half = (point2 - point1).magnitude / 2f;
                    if (p.x >= min.x && p.x <= max.x && p.z >= min.z && p.z <= max.z && p.y + half >= min.y && p.y - half <= max.y)
                    {
                        // The hit point is the box's centre here, unlike Unity, which reports
                        // where the capsule touches the collider.
                        hits.Add(new RaycastHit { collider = box, point = b.center, distance = along });
                        break;
                    }
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }
}
