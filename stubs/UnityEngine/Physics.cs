// Stand-in for Unity's 2D physics (UnityEngine): colliders as axis-aligned boxes, line casts and
// trigger messages. Rigidbody2D keeps its values and does not simulate.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal abstract void LocalBounds(out Vector2 min, out Vector2 max);

        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            LocalBounds(out min, out max);
            Vector2 at = (Vector2)transform.position + offset;
            min += at;
            max += at;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// The box is not multiplied by the transform's scale or turned by its rotation, as it is
        /// in Unity.
        /// </summary>
        internal override void LocalBounds(out Vector2 min, out Vector2 max) { max = size * 0.5f; min = max * -1; }
    }

    /// <summary>Taken as the bounds of its points.</summary>
    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };

        internal override void LocalBounds(out Vector2 min, out Vector2 max)
        {
            min = new Vector2(points.Min(p => p.x), points.Min(p => p.y));
            max = new Vector2(points.Max(p => p.x), points.Max(p => p.y));
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic = true;
        public float gravityScale;
        public Vector2 velocity;
        public Vector2 force;
        public float torque;
        public void AddForce(Vector2 f) { force += f; }
        public void AddTorque(float t) { torque += t; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 normal;
        public Vector2 point;
        public float fraction;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        const float Touch = 0.01f;
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Enabled colliders of active objects whose layer is in the mask.</summary>
        internal static List<Collider2D> Colliders(int layerMask)
        {
            var found = new List<Collider2D>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider2D col && col.enabled) found.Add(col);
                }
            }
            return found;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1)
        {
            RaycastHit2D[] hits = LinecastAll(start, end, layerMask);
            return hits.Length == 0 ? new RaycastHit2D() : hits[0];
        }

        /// <summary>Nearest first; a collider that holds the start is hit at once.</summary>
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = -1)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 d = end - start;
            foreach (Collider2D col in Colliders(layerMask))
            {
                col.Bounds(out Vector2 min, out Vector2 max);
                float enter = 0, exit = 1;
                Vector2 normal = new Vector2(-Math.Sign(d.x), -Math.Sign(d.y));
                if (!Slab(start.x, d.x, min.x, max.x, ref enter, ref exit, out bool enteredX)) continue;
                if (!Slab(start.y, d.y, min.y, max.y, ref enter, ref exit, out bool enteredY)) continue;
                if (enteredY) normal = new Vector2(0, -Math.Sign(d.y));
                else if (enteredX) normal = new Vector2(-Math.Sign(d.x), 0);
                hits.Add(new RaycastHit2D { collider = col, fraction = enter, normal = normal, point = start + d * enter });
            }
            return hits.OrderBy(h => h.fraction).ToArray();
        }

        static bool Slab(float from, float delta, float min, float max, ref float enter, ref float exit, out bool entered)
        {
            entered = false;
            if (delta == 0) return from >= min && from <= max;
            float t1 = (min - from) / delta, t2 = (max - from) / delta;
            if (t1 > t2) (t1, t2) = (t2, t1);
            if (t1 > enter) { enter = t1; entered = true; }
            if (t2 < exit) exit = t2;
            return enter <= exit;
        }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            a.Bounds(out Vector2 amin, out Vector2 amax);
            b.Bounds(out Vector2 bmin, out Vector2 bmax);
            return amin.x <= bmax.x + Touch && bmin.x <= amax.x + Touch && amin.y <= bmax.y + Touch && bmin.y <= amax.y + Touch;
        }

        /// <summary>
        /// OnTriggerEnter2D on the frame two colliders, one a trigger, begin to touch, and
        /// OnTriggerExit2D on the frame they part, to the scripts of each object.
        /// </summary>
        internal static void SendTriggers()
        {
            List<Collider2D> all = Colliders(-1);
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // No Rigidbody2D is required here, while Unity sends trigger messages only
                    // when at least one of the two objects has a Rigidbody2D.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (Engine.IsBelow(a.gameObject, b.gameObject) || Engine.IsBelow(b.gameObject, a.gameObject)) continue;
                    if (Overlap(a, b)) now.Add((a, b));
                }
            }
            // No OnTriggerStay2D is sent for pairs that are still touching, while Unity sends it
            // on each physics step.
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray()) Tell(pair, "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray()) Tell(pair, "OnTriggerExit2D");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Tell((Collider2D, Collider2D) pair, string message)
        {
            Send(pair.Item1.gameObject, message, pair.Item2);
            Send(pair.Item2.gameObject, message, pair.Item1);
        }

        static void Send(GameObject go, string message, Collider2D other)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (script.awoken) Engine.Send(script, message, other);
            }
        }
    }
}
