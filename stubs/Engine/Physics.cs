// Stand-in for the Unity engine's camera and 2D physics queries (Camera, Physics2D.OverlapCircle(All),
// Collider2D, circle and polygon colliders) in a plain orthographic 2D world.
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
        internal Vector2 WorldCenter { get { return transform.position; } }
        internal virtual bool Overlaps(Vector2 point, float radius) { return false; }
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

    /// <summary>The room's terrain outline; no tap query looks at its layer.</summary>
    public class PolygonCollider2D : Collider2D { }
}
