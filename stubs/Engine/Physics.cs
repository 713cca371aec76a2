// Stand-in for the Unity engine's camera and 2D physics queries (Camera, Physics2D.OverlapCircle(All),
// Collider2D and its circle, box and polygon shapes) in a plain orthographic 2D world.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic camera looking at its transform position, over the whole screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.Objects)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1; } }

        /// <summary>Pixels (origin bottom-left) to world; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            float h = orthographicSize;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * h * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * h, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            float h = orthographicSize;
            return new Vector3(((w.x - c.x) / (2 * h * aspect) + 0.5f) * Screen.width, ((w.y - c.y) / (2 * h) + 0.5f) * Screen.height, w.z - c.z);
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            var all = OverlapCircleAll(point, radius, layerMask);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Enabled colliders of active objects on the mask's layers touching the circle, nearest first.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            var hits = new List<Collider2D>();
            foreach (var go in Engine.Objects)
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
                foreach (var c in go.GetComponents<Collider2D>()) if (c.enabled && c.Overlaps(point, radius)) hits.Add(c);
            }
            return hits.OrderBy(c => (c.WorldCenter - point).sqrMagnitude).ToArray();
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal virtual Vector2 WorldCenter
        {
            get
            {
                var p = transform.position; var s = transform.lossyScale;
                return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            }
        }
        internal virtual bool Overlaps(Vector2 point, float radius) { return false; }

        /// <summary>Does the circle touch the axis-aligned box?</summary>
        internal static bool BoxTouches(Vector2 center, Vector2 size, Vector2 point, float radius)
        {
            float dx = Math.Max(Math.Abs(point.x - center.x) - Math.Abs(size.x) / 2, 0), dy = Math.Max(Math.Abs(point.y - center.y) - Math.Abs(size.y) / 2, 0);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool Overlaps(Vector2 point, float r)
        {
            var s = transform.lossyScale;
            return (WorldCenter - point).magnitude <= radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)) + r;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override bool Overlaps(Vector2 point, float r)
        {
            var s = transform.lossyScale;
            return BoxTouches(WorldCenter, new Vector2(size.x * s.x, size.y * s.y), point, r);
        }
    }

    /// <summary>Treated as the bounding box of its points.</summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override Vector2 WorldCenter
        {
            get
            {
                if (points.Length == 0) return base.WorldCenter;
                var s = transform.lossyScale; var c = base.WorldCenter;
                float mx = (points.Min(p => p.x) + points.Max(p => p.x)) / 2, my = (points.Min(p => p.y) + points.Max(p => p.y)) / 2;
                return new Vector2(c.x + mx * s.x, c.y + my * s.y);
            }
        }

        internal override bool Overlaps(Vector2 point, float r)
        {
            if (points.Length == 0) return false;
            var s = transform.lossyScale;
            var size = new Vector2((points.Max(p => p.x) - points.Min(p => p.x)) * s.x, (points.Max(p => p.y) - points.Min(p => p.y)) * s.y);
            return BoxTouches(WorldCenter, size, point, r);
        }
    }
}
