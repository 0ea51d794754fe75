// Stand-in for Unity's 2D physics, plain: gravity, forces, drag, box and circle overlaps sending trigger and collision messages, solids, distance joints.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public float drag;
        public bool isKinematic;
        public PhysicsMaterial2D sharedMaterial;
        [NonSerialized] internal Vector2 Force;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 force)
        {
            Force += force;
        }

        public Vector2 GetPoint(Vector2 point)
        {
            return point - position;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        internal Vector2 Center
        {
            get { return (Vector2)transform.position + Vector2.Scale(offset, transform.lossyScale); }
        }

        internal virtual Vector2 HalfSize
        {
            get { return Vector2.zero; }
        }

        public Bounds bounds
        {
            get { return new Bounds(Center, HalfSize * 2f); }
        }

        public bool OverlapPoint(Vector2 point)
        {
            return Physics2D.Contains(this, point);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 HalfSize
        {
            get { return Vector2.Scale(size, transform.lossyScale) / 2f; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get { return radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y)); }
        }

        internal override Vector2 HalfSize
        {
            get { return new Vector2(WorldRadius, WorldRadius); }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class DistanceJoint2D : Joint2D
    {
        public float distance = 1f;
    }

    public static class Physics2D
    {
        const float Skin = 0.01f;
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        public static float velocityThreshold = 1f;
        static float _Accumulated;
        static HashSet<(Collider2D, Collider2D)> _Touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Simulate(float deltaTime)
        {
            _Accumulated += deltaTime;
            while (_Accumulated >= Time.fixedDeltaTime)
            {
                _Accumulated -= Time.fixedDeltaTime;
                Step(Time.fixedDeltaTime);
            }
        }

        static bool Active(Component c)
        {
            return c && c.gameObject.activeInHierarchy;
        }

        static void Step(float dt)
        {
            List<GameObject> world = Engine.WorldObjects().Where(g => g.activeInHierarchy).ToList();
            List<Rigidbody2D> bodies = world.SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList();
            foreach (Rigidbody2D body in bodies)
            {
                if (!body.isKinematic)
                {
                    body.velocity += (gravity * body.gravityScale + body.Force / body.mass) * dt;
                    body.velocity *= 1f / (1f + body.drag * dt);
                    body.position += body.velocity * dt;
                }
                body.Force = Vector2.zero;
            }
            foreach (DistanceJoint2D joint in world.SelectMany(g => g.GetComponents<DistanceJoint2D>()).Where(j => j.enabled && j.connectedBody))
            {
                Constrain(joint);
            }
            Collide(world);
        }

        static float InverseMass(Rigidbody2D body)
        {
            return body == null || body.isKinematic ? 0f : 1f / body.mass;
        }

        static void Constrain(DistanceJoint2D joint)
        {
            Rigidbody2D a = joint.GetComponent<Rigidbody2D>();
            Rigidbody2D b = joint.connectedBody;
            Vector2 delta = b.position - a.position;
            float length = delta.magnitude;
            if (length < 1e-5f)
            {
                return;
            }
            float wa = InverseMass(a);
            float wb = InverseMass(b);
            if (wa + wb == 0f)
            {
                return;
            }
            Vector2 axis = delta / length;
            float error = length - joint.distance;
            a.position += axis * error * wa / (wa + wb);
            b.position -= axis * error * wb / (wa + wb);
            float separating = Vector2.Dot(b.velocity - a.velocity, axis);
            a.velocity += axis * separating * wa / (wa + wb);
            b.velocity -= axis * separating * wb / (wa + wb);
        }

        internal static bool Contains(Collider2D c, Vector2 point)
        {
            if (c is CircleCollider2D circle)
            {
                return (point - c.Center).magnitude <= circle.WorldRadius;
            }
            Vector2 d = point - c.Center;
            return Mathf.Abs(d.x) <= c.HalfSize.x && Mathf.Abs(d.y) <= c.HalfSize.y;
        }

        static bool Overlap(Collider2D a, Collider2D b, float skin, out Vector2 normal, out float depth)
        {
            Vector2 d = b.Center - a.Center;
            normal = Vector2.up;
            depth = 0f;
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                float r = ca.WorldRadius + cb.WorldRadius;
                if (d.magnitude > r + skin)
                {
                    return false;
                }
                normal = d.magnitude > 1e-5f ? d.normalized : Vector2.up;
                depth = r - d.magnitude;
                return true;
            }
            if (a is CircleCollider2D || b is CircleCollider2D)
            {
                bool circleFirst = a is CircleCollider2D;
                CircleCollider2D circle = (CircleCollider2D)(circleFirst ? a : b);
                Collider2D box = circleFirst ? b : a;
                Vector2 local = circle.Center - box.Center;
                Vector2 closest = new Vector2(Mathf.Clamp(local.x, -box.HalfSize.x, box.HalfSize.x), Mathf.Clamp(local.y, -box.HalfSize.y, box.HalfSize.y));
                Vector2 away = local - closest;
                if (away.magnitude > circle.WorldRadius + skin)
                {
                    return false;
                }
                if (away.magnitude > 1e-5f)
                {
                    normal = away.normalized;
                    depth = circle.WorldRadius - away.magnitude;
                }
                else
                {
                    float dx = box.HalfSize.x - Mathf.Abs(local.x);
                    float dy = box.HalfSize.y - Mathf.Abs(local.y);
                    normal = dx < dy ? new Vector2(Mathf.Sign(local.x), 0f) : new Vector2(0f, Mathf.Sign(local.y));
                    depth = Mathf.Min(dx, dy) + circle.WorldRadius;
                }
                normal = circleFirst ? -normal : normal;
                return true;
            }
            float ox = a.HalfSize.x + b.HalfSize.x - Mathf.Abs(d.x);
            float oy = a.HalfSize.y + b.HalfSize.y - Mathf.Abs(d.y);
            if (ox < -skin || oy < -skin)
            {
                return false;
            }
            normal = ox < oy ? new Vector2(Mathf.Sign(d.x), 0f) : new Vector2(0f, Mathf.Sign(d.y));
            depth = Mathf.Min(ox, oy);
            return true;
        }

        static void Collide(List<GameObject> world)
        {
            List<Collider2D> colliders = world.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            List<Collider2D> moving = colliders.Where(c => c.attachedRigidbody != null).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<Action> messages = new List<Action>();
            foreach (Collider2D a in moving)
            {
                foreach (Collider2D b in colliders)
                {
                    if (a == b || a.attachedRigidbody == b.attachedRigidbody || moving.Contains(b) && b.GetInstanceID() < a.GetInstanceID() || now.Contains((b, a)))
                    {
                        continue;
                    }
                    bool solid = !a.isTrigger && !b.isTrigger;
                    Vector2 normal;
                    float depth;
                    if (!Overlap(a, b, solid ? Skin : 0f, out normal, out depth))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    bool entered = !_Touching.Contains((a, b));
                    Vector2 relative = (b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector2.zero) - a.attachedRigidbody.velocity;
                    if (solid)
                    {
                        Resolve(a.attachedRigidbody, b.attachedRigidbody, normal, depth, Mathf.Max(Bounciness(a), Bounciness(b)));
                    }
                    if (entered)
                    {
                        Vector2 point = a.Center + normal * Mathf.Min(a.HalfSize.x, a.HalfSize.y);
                        messages.Add(() => Enter(a, b, solid, relative, point));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in _Touching.Where(p => !now.Contains(p)).ToList())
            {
                bool solid = !a.isTrigger && !b.isTrigger;
                messages.Add(() => Exit(a, b, solid));
            }
            _Touching = now;
            foreach (Action message in messages)
            {
                message();
            }
        }

        static float Bounciness(Collider2D c)
        {
            PhysicsMaterial2D material = c.sharedMaterial ?? (c.attachedRigidbody != null ? c.attachedRigidbody.sharedMaterial : null);
            return material != null ? material.bounciness : 0f;
        }

        static void Resolve(Rigidbody2D a, Rigidbody2D b, Vector2 normal, float depth, float bounciness)
        {
            float wa = InverseMass(a);
            float wb = InverseMass(b);
            if (wa + wb == 0f)
            {
                return;
            }
            if (depth > 0f)
            {
                if (a != null)
                {
                    a.position -= normal * depth * wa / (wa + wb);
                }
                if (b != null)
                {
                    b.position += normal * depth * wb / (wa + wb);
                }
            }
            Vector2 va = a != null ? a.velocity : Vector2.zero;
            Vector2 vb = b != null ? b.velocity : Vector2.zero;
            float closing = Vector2.Dot(va - vb, normal);
            if (closing > 0f)
            {
                closing *= closing > velocityThreshold ? 1f + bounciness : 1f;
                if (a != null)
                {
                    a.velocity -= normal * closing * wa / (wa + wb);
                }
                if (b != null)
                {
                    b.velocity += normal * closing * wb / (wa + wb);
                }
            }
        }

        static IEnumerable<GameObject> Receivers(Collider2D c)
        {
            yield return c.gameObject;
            Rigidbody2D body = c.attachedRigidbody;
            if (body != null && body.gameObject != c.gameObject)
            {
                yield return body.gameObject;
            }
        }

        static void Enter(Collider2D a, Collider2D b, bool solid, Vector2 relative, Vector2 point)
        {
            if (!Active(a) || !Active(b))
            {
                return;
            }
            if (!solid)
            {
                foreach (GameObject g in Receivers(a).ToList())
                {
                    Engine.SendMessage(g, "OnTriggerEnter2D", b);
                }
                foreach (GameObject g in Receivers(b).ToList())
                {
                    Engine.SendMessage(g, "OnTriggerEnter2D", a);
                }
                return;
            }
            ContactPoint2D[] contacts = { new ContactPoint2D { point = point } };
            foreach (GameObject g in Receivers(a).ToList())
            {
                Engine.SendMessage(g, "OnCollisionEnter2D", new Collision2D { collider = b, relativeVelocity = relative, contacts = contacts });
            }
            foreach (GameObject g in Receivers(b).ToList())
            {
                Engine.SendMessage(g, "OnCollisionEnter2D", new Collision2D { collider = a, relativeVelocity = -relative, contacts = contacts });
            }
        }

        static void Exit(Collider2D a, Collider2D b, bool solid)
        {
            string message = solid ? "OnCollisionExit2D" : "OnTriggerExit2D";
            if (a && b)
            {
                foreach (GameObject g in Receivers(a).Where(g => g.activeInHierarchy).ToList())
                {
                    Engine.SendMessage(g, message, solid ? (object)new Collision2D { collider = b, contacts = new ContactPoint2D[0] } : b);
                }
                foreach (GameObject g in Receivers(b).Where(g => g.activeInHierarchy).ToList())
                {
                    Engine.SendMessage(g, message, solid ? (object)new Collision2D { collider = a, contacts = new ContactPoint2D[0] } : a);
                }
            }
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return Raycast(origin, direction, Mathf.Infinity);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            List<Collider2D> colliders = Engine.WorldObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            float length = direction == Vector2.zero ? 0f : Mathf.Min(distance, 1000f);
            for (float travelled = 0f; travelled <= length; travelled += 0.05f)
            {
                Vector2 point = origin + direction.normalized * travelled;
                Collider2D hit = colliders.FirstOrDefault(c => Contains(c, point));
                if (hit != null)
                {
                    return new RaycastHit2D { collider = hit };
                }
            }
            return new RaycastHit2D();
        }
    }
}
