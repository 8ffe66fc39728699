// Stand-in for Unity's 2D physics: bodies under gravity and forces, box colliders, and the
// trigger and collision enter messages. One fixed step per frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public float gravityScale = 1f;
        public Vector2 velocity;
        public bool freezeRotation;
        RigidbodyConstraints2D constraintsValue;
        [System.NonSerialized] internal Vector2 pendingForce, pendingImpulse;

        public RigidbodyConstraints2D constraints
        {
            get { return constraintsValue; }
            set
            {
                constraintsValue = value;
                if ((value & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
                if ((value & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
            }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Force) pendingForce += force;
            else pendingImpulse += force;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>
    /// This class has no members and holds nothing in place, unlike Unity's HingeJoint2D, which
    /// pins a body to another body or to a point and lets it turn around it.
    /// </summary>
    public class HingeJoint2D : Component { }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly bool[,] ignored = new bool[32, 32];
        /// <summary>
        /// These pairs only ever yield enter messages. A pair that stops overlapping simply drops
        /// out of this set, with no OnTriggerExit2D, OnCollisionExit2D or stay message as Unity
        /// sends.
        /// </summary>
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        internal static void Reset() { touching.Clear(); }

        static Rigidbody2D BodyOf(Collider2D c) { return c.gameObject.GetComponentInParent<Rigidbody2D>(); }

        /// <summary>The axis-aligned box around the collider's rotated, scaled box.</summary>
        static (Vector2 min, Vector2 max) Bounds(BoxCollider2D box)
        {
            Transform t = box.transform;
            Vector3 centre = t.TransformPoint(box.offset);
            Vector3 s = t.lossyScale;
            float hx = Math.Abs(box.size.x * s.x) / 2f, hy = Math.Abs(box.size.y * s.y) / 2f;
            float a = t.WorldZ * Mathf.Deg2Rad, c = Math.Abs(Mathf.Cos(a)), n = Math.Abs(Mathf.Sin(a));
            var half = new Vector2(c * hx + n * hy, n * hx + c * hy);
            return (new Vector2(centre.x, centre.y) - half, new Vector2(centre.x, centre.y) + half);
        }

        internal static void Simulate(float dt)
        {
            var before = new Dictionary<Rigidbody2D, Vector3>();
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                before[rb] = rb.transform.position;
                RigidbodyConstraints2D k = rb.constraints;
                rb.velocity += rb.pendingForce * (dt / rb.mass) + rb.pendingImpulse / rb.mass + gravity * (rb.gravityScale * dt);
                rb.pendingForce = rb.pendingImpulse = Vector2.zero;
                if ((k & RigidbodyConstraints2D.FreezePositionX) != 0) rb.velocity.x = 0;
                if ((k & RigidbodyConstraints2D.FreezePositionY) != 0) rb.velocity.y = 0;
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }

            var colliders = Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled)
                .Select(c => (collider: c, body: BodyOf(c), bounds: Bounds(c))).ToList();
            var now = new HashSet<(int, int)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (a.body == b.body || ignored[a.collider.gameObject.layer, b.collider.gameObject.layer]) continue;
                    // Overlap is judged on the axis-aligned boxes from Bounds, so two rotated
                    // colliders can count as touching here where Unity, which tests the rotated
                    // shapes themselves, would not.
                    if (a.bounds.max.x < b.bounds.min.x || b.bounds.max.x < a.bounds.min.x || a.bounds.max.y < b.bounds.min.y || b.bounds.max.y < a.bounds.min.y) continue;
                    var key = (Math.Min(a.collider.instanceId, b.collider.instanceId), Math.Max(a.collider.instanceId, b.collider.instanceId));
                    now.Add(key);
                    bool trigger = a.collider.isTrigger || b.collider.isTrigger;
                    bool wasTouching = touching.Contains(key);
                    if (!trigger)
                    {
                        // A solid hit stops the bodies; while they keep resting on each other they
                        // stay where they were.
                        foreach (Rigidbody2D body in new[] { a.body, b.body })
                        {
                            if (!body) continue;
                            body.velocity = Vector2.zero;
                            if (wasTouching && before.TryGetValue(body, out Vector3 stay)) body.transform.position = stay;
                        }
                    }
                    if (wasTouching) continue;
                    if (trigger)
                    {
                        Tell(a.collider, a.body, "OnTriggerEnter2D", b.collider);
                        Tell(b.collider, b.body, "OnTriggerEnter2D", a.collider);
                    }
                    else
                    {
                        Tell(a.collider, a.body, "OnCollisionEnter2D", Hit(b.collider, b.body));
                        Tell(b.collider, b.body, "OnCollisionEnter2D", Hit(a.collider, a.body));
                    }
                }
            touching = now;
        }

        static Collision2D Hit(Collider2D other, Rigidbody2D body)
        {
            return new Collision2D { collider = other, gameObject = body ? body.gameObject : other.gameObject };
        }

        static void Tell(Collider2D self, Rigidbody2D body, string message, object arg)
        {
            Engine.SendToObject(self.gameObject, message, arg);
            if (body && body.gameObject != self.gameObject) Engine.SendToObject(body.gameObject, message, arg);
        }
    }
}
