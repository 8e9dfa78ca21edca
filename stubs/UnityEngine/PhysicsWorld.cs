// Stand-in for the Unity engine: the physics step over the active objects (not the real engine). Bodies fly
// under gravity; a body's sphere colliders meet the box colliders: with a trigger, both objects get
// OnTriggerEnter, OnTriggerStay and OnTriggerExit; two solid ones get OnCollisionEnter once, and the body
// stops moving into the box and is set back onto its surface (no bounce, no friction, no spin).
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class PhysicsWorld
    {
        private static Dictionary<long, Collider[]> s_touching = new Dictionary<long, Collider[]>();

        internal static void Step(float dt)
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (box.enabled)
                {
                    boxes.Add(box);
                }
            }
            Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.Step(dt);
                // Only sphere colliders on the body's own GameObject are tested here, unlike
                // Unity, where colliders on child objects also belong to the parent's Rigidbody
                // and collide with it.
                foreach (SphereCollider sphere in body.GetComponents<SphereCollider>())
                {
                    if (!sphere.enabled)
                    {
                        continue;
                    }
                    foreach (BoxCollider box in boxes)
                    {
                        Meet(body, sphere, box, touching);
                    }
                }
            }
            foreach (KeyValuePair<long, Collider[]> pair in s_touching)
            {
                Collider a = pair.Value[0];
                Collider b = pair.Value[1];
                if (!touching.ContainsKey(pair.Key) && (a.isTrigger || b.isTrigger) && IsLive(a) && IsLive(b))
                {
                    Send(a, b, "OnTriggerExit");
                }
            }
            s_touching = touching;
        }

        private static void Meet(Rigidbody body, SphereCollider sphere, BoxCollider other, Dictionary<long, Collider[]> touching)
        {
            Vector3 center = sphere.WorldCenter;
            Vector3 closest = other.ClosestPoint(center);
            if (other.gameObject == body.gameObject || (center - closest).magnitude > sphere.WorldRadius)
            {
                return;
            }
            long key = Key(sphere, other);
            touching[key] = new Collider[] { sphere, other };
            bool wasTouching = s_touching.ContainsKey(key);
            if (sphere.isTrigger || other.isTrigger)
            {
                Send(sphere, other, wasTouching ? "OnTriggerStay" : "OnTriggerEnter");
                return;
            }
            // A centre already inside the other shape is sent back the way it came.
            Vector3 velocity = body.velocity;
            Vector3 normal = center != closest ? (center - closest).normalized : -velocity.normalized;
            float into = Vector3.Dot(velocity, normal);
            if (into < 0f && !body.isKinematic)
            {
                body.velocity = velocity - normal * into;
                body.transform.position += normal * (sphere.WorldRadius - (center - closest).magnitude);
            }
            // OnCollisionEnter is sent here even when the body is kinematic, unlike Unity, which
            // sends no collision messages between a kinematic Rigidbody and a collider that has no
            // Rigidbody.
            if (!wasTouching)
            {
                Collision hitOther = new Collision();
                hitOther.m_collider = other;
                hitOther.m_relativeVelocity = velocity;
                Collision hitBody = new Collision();
                hitBody.m_collider = sphere;
                hitBody.m_relativeVelocity = -velocity;
                body.gameObject.SendMessage("OnCollisionEnter", hitOther, SendMessageOptions.DontRequireReceiver);
                other.gameObject.SendMessage("OnCollisionEnter", hitBody, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static void Send(Collider a, Collider b, string message)
        {
            a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }

        private static bool IsLive(Collider c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        private static long Key(Collider a, Collider b)
        {
            long x = a.GetInstanceID();
            long y = b.GetInstanceID();
            return x < y ? (x << 32) ^ (uint)y : (y << 32) ^ (uint)x;
        }

        internal static void Reset()
        {
            s_touching = new Dictionary<long, Collider[]>();
        }
    }
}
