// Stand-in for UnityEngine.Physics2D over BoxCollider2D: RaycastAll finds the boxes the ray meets
// (with no direction in the plane, those holding the origin), nearest first.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset = Vector2.zero;

        /// <summary>The box in world space: (min x, min y, max x, max y).</summary>
        internal Rect WorldRect
        {
            get
            {
                // Rotation is applied neither to the box nor to its offset here, unlike Unity,
                // where a BoxCollider2D turns with its transform.
                Vector3 scale = transform.lossyScale;
                Vector3 center = transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0f);
                float w = size.x * Mathf.Abs(scale.x), h = size.y * Mathf.Abs(scale.y);
                return new Rect(center.x - w / 2f, center.y - h / 2f, w, h);
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            var hits = new List<RaycastHit2D>();
            foreach (BoxCollider2D box in EngineLoop.FindObjectsOfType(typeof(BoxCollider2D)))
            {
                if (!box.enabled)
                    continue;
                Rect rect = box.WorldRect;
                float distance;
                if (Enter(rect, origin, direction, out distance))
                    hits.Add(new RaycastHit2D { collider = box, distance = distance });
            }
            return hits.OrderBy(hit => hit.distance).ToArray();
        }

        static bool Enter(Rect rect, Vector2 origin, Vector2 direction, out float distance)
        {
            distance = 0f;
            bool inside = origin.x >= rect.xMin && origin.x <= rect.xMax && origin.y >= rect.yMin && origin.y <= rect.yMax;
            if (inside || direction.magnitude < 1e-6f)
                return inside;
            Vector2 d = direction.normalized;
            float near = float.MinValue, far = float.MaxValue;
            foreach (var axis in new[] { new { o = origin.x, d = d.x, min = rect.xMin, max = rect.xMax }, new { o = origin.y, d = d.y, min = rect.yMin, max = rect.yMax } })
            {
                if (Mathf.Abs(axis.d) < 1e-6f)
                {
                    if (axis.o < axis.min || axis.o > axis.max)
                        return false;
                    continue;
                }
                float t1 = (axis.min - axis.o) / axis.d, t2 = (axis.max - axis.o) / axis.d;
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            distance = near;
            return near <= far && far >= 0f;
        }
    }
}
