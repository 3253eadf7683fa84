// Stand-in for the Prime31 CharacterController2D plug-in, written from its callers: it moves its
// object, boxed by its BoxCollider2D, and is stopped by the solid colliders in platformMask.
using System;
using UnityEngine;

namespace Prime31
{
    public class CharacterController2D : MonoBehaviour
    {
        const float Skin = 0.001f;
        public LayerMask platformMask = 0;
        public bool ignoreOneWayPlatformsThisFrame;
        public bool isGrounded;
        public Vector3 velocity;

        public event Action<RaycastHit2D> onControllerCollidedEvent;
        public event Action<Collider2D> onTriggerEnterEvent;
        public event Action<Collider2D> onTriggerExitEvent;

        void OnTriggerEnter2D(Collider2D col) { onTriggerEnterEvent?.Invoke(col); }
        void OnTriggerExit2D(Collider2D col) { onTriggerExitEvent?.Invoke(col); }

        /// <summary>Moves by delta along x, then along y, each stopped by the first solid in the way.</summary>
        public void move(Vector3 delta)
        {
            if (destroyed) return;
            BoxCollider2D box = GetComponent<BoxCollider2D>();
            float dx = Sweep(box, 0, delta.x, out _);
            transform.position += new Vector3(dx, 0, 0);
            float dy = Sweep(box, 1, delta.y, out bool stoppedY);
            transform.position += new Vector3(0, dy, 0);
            isGrounded = delta.y < 0 && stoppedY;
            velocity = Time.deltaTime > 0 ? new Vector3(dx, dy, 0) / Time.deltaTime : Vector3.zero;
            // This stub only clears the flag. In the Prime31 plug-in it also lets this move pass
            // down through one-way platforms, and the plug-in's slope handling is absent here.
            ignoreOneWayPlatformsThisFrame = false;
        }

        float Sweep(BoxCollider2D box, int axis, float d, out bool stopped)
        {
            stopped = false;
            if (d == 0 || box == null) return d;
            int sign = Math.Sign(d);
            box.Bounds(out Vector2 min, out Vector2 max);
            foreach (Collider2D col in Physics2D.Colliders(platformMask))
            {
                if (col.isTrigger || Engine.IsBelow(col.gameObject, gameObject)) continue;
                col.Bounds(out Vector2 cmin, out Vector2 cmax);
                float across = axis == 0 ? Math.Min(max.y, cmax.y) - Math.Max(min.y, cmin.y) : Math.Min(max.x, cmax.x) - Math.Max(min.x, cmin.x);
                if (across <= Skin) continue;
                float gap = d > 0 ? Get(cmin, axis) - Get(max, axis) : Get(cmax, axis) - Get(min, axis);
                if (d > 0 ? gap < -Skin || gap >= d : gap > Skin || gap <= d) continue;
                d = d > 0 ? Math.Max(gap, 0) : Math.Min(gap, 0);
                stopped = true;
                var normal = axis == 0 ? new Vector2(-sign, 0) : new Vector2(0, -sign);
                onControllerCollidedEvent?.Invoke(new RaycastHit2D { collider = col, normal = normal });
            }
            return d;
        }

        static float Get(Vector2 v, int axis) { return axis == 0 ? v.x : v.y; }
    }
}
