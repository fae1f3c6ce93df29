// Stand-in for Unity's 2D physics: axis-aligned box colliders (triggers are found by the frame loop)
// and the swept-circle cast that the beam uses.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        // Every enabled collider that a circle of `radius` touches on its way from origin along direction for distance.
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance)
        {
            Vector2 end = new Vector2(origin.x + direction.normalized.x * distance, origin.y + direction.normalized.y * distance);
            return Engine.Colliders()
                .Where(c => SegmentToBox(origin, end, Engine.Bounds(c.gameObject)) <= radius)
                .Select(c => new RaycastHit2D { collider = c })
                .ToArray();
        }

        // The distance from a point to a box is convex along the segment: narrow in on its least value.
        private static float SegmentToBox(Vector2 a, Vector2 b, Rect box)
        {
            float lo = 0, hi = 1;
            for (int i = 0; i < 40; i++)
            {
                float m1 = lo + (hi - lo) / 3, m2 = hi - (hi - lo) / 3;
                if (PointToBox(a, b, m1, box) <= PointToBox(a, b, m2, box))
                {
                    hi = m2;
                }
                else
                {
                    lo = m1;
                }
            }
            return PointToBox(a, b, lo, box);
        }

        private static float PointToBox(Vector2 a, Vector2 b, float t, Rect box)
        {
            float x = a.x + (b.x - a.x) * t, y = a.y + (b.y - a.y) * t;
            float dx = Math.Max(Math.Max(box.xMin - x, 0), x - box.xMax);
            float dy = Math.Max(Math.Max(box.yMin - y, 0), y - box.yMax);
            return MathF.Sqrt(dx * dx + dy * dy);
        }
    }
}
