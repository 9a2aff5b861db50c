// Stand-in for Unity's Input, Camera and 2D physics (Collider2D, BoxCollider2D, LayerMask,
// Physics2D, RaycastHit2D): screen and world units are the same, and colliders are boxes.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    /// <summary>The mouse as the host sets it; the down and up edges last one frame.</summary>
    public static class Input
    {
        internal static bool pressed;
        internal static bool down;
        internal static bool up;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 is known here, and buttons 1 and 2, which Unity reports as the right and
        /// middle buttons, always read false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        public static bool GetMouseButton(int button) => button == 0 && pressed;

        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public class Camera : Component
    {
        /// <summary>
        /// Any live Camera counts here, unlike Unity, which returns the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => Host.Live<Camera>().FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public abstract class Collider2D : Component
    {
        internal abstract (Vector2 min, Vector2 max) Bounds { get; }

        public bool OverlapPoint(Vector2 point)
        {
            var (min, max) = Bounds;
            return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// The box stays aligned to the axes here and ignores the transform's rotation, while
        /// Unity's box turns with its transform.
        /// </summary>
        internal override (Vector2 min, Vector2 max) Bounds
        {
            get
            {
                Vector3 centre = transform.position;
                Vector3 half = Vector3.Scale(transform.lossyScale, new Vector3(size.x, size.y, 0)) / 2;
                return (new Vector2(centre.x - Mathf.Abs(half.x), centre.y - Mathf.Abs(half.y)),
                        new Vector2(centre.x + Mathf.Abs(half.x), centre.y + Mathf.Abs(half.y)));
            }
        }
    }

    public struct RaycastHit2D
    {
        internal float distance;

        public Collider2D collider { get; internal set; }
    }

    public struct LayerMask
    {
        private static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        internal static readonly Dictionary<string, int> hostLayers = new Dictionary<string, int>();

        public static int NameToLayer(string layerName)
        {
            int index = System.Array.IndexOf(builtIn, layerName);
            if (index >= 0)
            {
                return index;
            }
            return hostLayers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }

    public static class Physics2D
    {
        /// <summary>The active colliders on the mask's layers that the segment touches, nearest first.</summary>
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D collider in Host.Live<Collider2D>())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0)
                {
                    continue;
                }
                var (min, max) = collider.Bounds;
                if (SegmentEntry(start, end, min, max, out float entry))
                {
                    hits.Add(new RaycastHit2D { collider = collider, distance = entry });
                }
            }
            return hits.OrderBy(hit => hit.distance).ToArray();
        }

        // Slab test: the fraction of the segment at which it enters the box, if it does.
        private static bool SegmentEntry(Vector2 a, Vector2 b, Vector2 min, Vector2 max, out float entry)
        {
            float from = 0, to = 1;
            entry = 0;
            float[] origin = { a.x, a.y }, delta = { b.x - a.x, b.y - a.y }, low = { min.x, min.y }, high = { max.x, max.y };
            for (int axis = 0; axis < 2; axis++)
            {
                if (delta[axis] == 0)
                {
                    if (origin[axis] < low[axis] || origin[axis] > high[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (low[axis] - origin[axis]) / delta[axis];
                float t2 = (high[axis] - origin[axis]) / delta[axis];
                from = System.Math.Max(from, System.Math.Min(t1, t2));
                to = System.Math.Min(to, System.Math.Max(t1, t2));
                if (from > to)
                {
                    return false;
                }
            }
            entry = from;
            return true;
        }
    }
}
