// Stand-in for the Unity engine: physics with no simulation. Queries are computed from collider
// bounds (position and size x scale); there are no 3D colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "ObjectsToFind" };
        /// <summary>
        /// Layer names come from a fixed table here, not from the project's layer settings that
        /// Unity reads. A name not in the table gives -1, as in Unity.
        /// </summary>
        public static int NameToLayer(string layerName) => layerName == "" ? -1 : Array.IndexOf(names, layerName);
    }

    public class Rigidbody2D : Component
    {
        public float drag, angularDrag, gravityScale = 1, mass = 1;
        public bool isKinematic;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(size.x * s.x, size.y * s.y, 0));
            }
        }

        public bool IsTouchingLayers(int layerMask) => Physics2D.Colliders(layerMask).Any(c => c != this && c.bounds.Intersects(bounds));

        public bool OverlapPoint(Vector2 point) => Flat(bounds).Contains(point);

        internal static Bounds Flat(Bounds b) => new Bounds(new Vector3(b.center.x, b.center.y, 0), new Vector3(b.size.x, b.size.y, 0));
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static IEnumerable<Collider2D> Colliders(int layerMask) => Engine.Live()
            .SelectMany(g => g.components.OfType<Collider2D>())
            .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

        // The nearest collider whose bounds the ray meets within distance; a ray that starts inside
        // a collider meets it at 0.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 d = len > 0 ? new Vector2(direction.x / len, direction.y / len) : direction;
            RaycastHit2D best = default;
            foreach (Collider2D c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                float near = 0, far = distance;
                bool meets = Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) && Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far);
                if (meets && (best.collider == null || near < best.distance))
                    best = new RaycastHit2D { collider = c, distance = near };
            }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (d == 0) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results, int layerMask)
        {
            int n = 0;
            foreach (Collider2D c in Colliders(layerMask).Where(c => c.OverlapPoint(point)))
                if (n < results.Length) results[n++] = c;
            return n;
        }
    }

    public struct RaycastHit
    {
    }

    public static class Physics
    {
        /// <summary>
        /// This always reports no hit and leaves hitInfo at its default, where Unity casts against
        /// the scene's 3D colliders.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return false;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => new RaycastHit[0];
    }
}
