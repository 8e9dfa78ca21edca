// Stand-in for the Unity engine: Physics, colliders and Rigidbody (not the real engine). There is no physics
// engine, only a plain step (PhysicsWorld): rays and sphere casts meet sphere and box colliders (the shapes
// the scenes' balls, paddles and targets hold; other colliders are not simulated), bodies fly under gravity,
// and a body's sphere collider meets box colliders as trigger or contact.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        private static Vector3 s_gravity = new Vector3(0f, -9.81f, 0f);

        public static Vector3 gravity { get { return s_gravity; } set { s_gravity = value; } }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hitInfo;
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hitInfo;
            return Raycast(ray, out hitInfo, maxDistance, layerMask);
        }

        // The nearest hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit hit in SphereCastAll(ray, 0f, maxDistance, layerMask))
            {
                if (!found || hit.distance < hitInfo.distance)
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return SphereCastAll(ray, 0f, maxDistance, layerMask);
        }

        // The enabled sphere and box colliders on active objects of the mask's layers that a sphere of the
        // radius, swept along the ray, touches within maxDistance (a box is widened by the radius).
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            System.Collections.Generic.List<RaycastHit> hits = new System.Collections.Generic.List<RaycastHit>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                float distance;
                Vector3 normal;
                if (collider.enabled && (layerMask & (1 << collider.gameObject.layer)) != 0
                    && collider.Intersect(ray, radius, out distance, out normal) && distance <= maxDistance)
                {
                    RaycastHit hit = new RaycastHit();
                    hit.distance = distance;
                    hit.point = ray.GetPoint(distance);
                    hit.normal = normal;
                    hit.m_collider = collider;
                    hits.Add(hit);
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }

    public struct RaycastHit
    {
        private Vector3 m_point;
        private Vector3 m_normal;
        private float m_distance;
        internal Collider m_collider;

        public Vector3 point { get { return m_point; } set { m_point = value; } }
        public Vector3 normal { get { return m_normal; } set { m_normal = value; } }
        public float distance { get { return m_distance; } set { m_distance = value; } }
        public Collider collider { get { return m_collider; } }
        public Transform transform { get { return m_collider != null ? m_collider.transform : null; } }
    }

    public class Collision
    {
        internal Collider m_collider;
        internal Vector3 m_relativeVelocity;

        public Collider collider { get { return m_collider; } }
        public Vector3 relativeVelocity { get { return m_relativeVelocity; } }
        public Transform transform { get { return m_collider != null ? m_collider.transform : null; } }
        public GameObject gameObject { get { return m_collider != null ? m_collider.gameObject : null; } }
    }

    public class Collider : Component
    {
        private bool m_enabled = true;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public bool isTrigger { get; set; }

        // Whether a sphere of the radius swept along the ray enters the shape, how far along and the
        // surface's normal there; a cast that starts inside meets nothing, as in Unity.
        internal virtual bool Intersect(Ray ray, float radius, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        internal override bool Intersect(Ray ray, float castRadius, out float distance, out Vector3 normal)
        {
            float reach = WorldRadius + castRadius;
            Vector3 toCenter = WorldCenter - ray.origin;
            float along = Vector3.Dot(toCenter, ray.direction);
            float apart = toCenter.sqrMagnitude - along * along;
            float half = apart <= reach * reach ? Mathf.Sqrt(reach * reach - apart) : -1f;
            distance = along - half;
            normal = (ray.GetPoint(distance) - WorldCenter).normalized;
            return half >= 0f && distance >= 0f;
        }
    }

    // A box in the object's own axes and scale.
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        // The point of the box nearest to a world point (the point itself inside it).
        internal Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 p = transform.InverseTransformPoint(point) - center;
            Vector3 h = size * 0.5f;
            p = new Vector3(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y), Mathf.Clamp(p.z, -h.z, h.z));
            return transform.TransformPoint(p + center);
        }

        // Where the ray enters the box, widened by the cast's radius (in the box's own space, so turned
        // and scaled with it), and the normal of the face it enters.
        internal override bool Intersect(Ray ray, float castRadius, out float distance, out Vector3 normal)
        {
            Transform t = transform;
            Vector3 origin = t.InverseTransformPoint(ray.origin) - center;
            Vector3 step = t.InverseTransformPoint(ray.origin + ray.direction) - center - origin;
            Vector3 scale = t.lossyScale;
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            int face = -1;
            distance = 0f;
            normal = Vector3.zero;
            for (int axis = 0; axis < 3; axis++)
            {
                float half = size[axis] * 0.5f + castRadius / Mathf.Max(Mathf.Abs(scale[axis]), 1e-6f);
                if (Mathf.Abs(step[axis]) < 1e-9f)
                {
                    if (Mathf.Abs(origin[axis]) > half) { return false; }
                    continue;
                }
                float enter = (-Mathf.Sign(step[axis]) * half - origin[axis]) / step[axis];
                float exit = (Mathf.Sign(step[axis]) * half - origin[axis]) / step[axis];
                if (enter > near) { near = enter; face = axis; }
                far = Mathf.Min(far, exit);
            }
            if (face < 0 || near > far || near < 0f)
            {
                return false;
            }
            Vector3 local = Vector3.zero;
            local[face] = -Mathf.Sign(step[face]);
            distance = near;
            normal = t.TransformDirection(local).normalized;
            return true;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class Rigidbody : Component
    {
        private Vector3 m_velocity;
        private Vector3 m_angularVelocity;
        private Vector3 m_pending;
        private bool m_sleeping;

        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;

        public Vector3 velocity
        {
            get { return m_velocity; }
            set
            {
                m_velocity = value;
                m_sleeping = false;
            }
        }

        public Vector3 angularVelocity
        {
            get { return m_angularVelocity; }
            set
            {
                m_angularVelocity = value;
                m_sleeping = false;
            }
        }

        // The velocity change the force gives in one physics step (Force, Acceleration) or at once,
        // applied at the next step under the constraints of that time.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) { return; }
            m_pending += VelocityChange(force, mode);
            m_sleeping = false;
        }

        // One fixed step: the forces added and gravity change the velocity, which moves the body
        // (frozen axes stand still).
        internal void Step(float dt)
        {
            if (isKinematic || m_sleeping)
            {
                m_pending = Vector3.zero;
                return;
            }
            m_velocity = Mask(m_velocity + m_pending + (useGravity ? Physics.gravity * dt : Vector3.zero), (int)constraints);
            m_pending = Vector3.zero;
            transform.position += m_velocity * dt;
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) { return; }
            // Inertia taken as the mass; the real tensor needs the collider shapes.
            Vector3 w = m_angularVelocity + Mask(VelocityChange(torque, mode), (int)constraints >> 3);
            m_angularVelocity = w.magnitude > maxAngularVelocity ? w.normalized * maxAngularVelocity : w;
            m_sleeping = false;
        }

        public void Sleep()
        {
            m_pending = Vector3.zero;
            m_velocity = Vector3.zero;
            m_angularVelocity = Vector3.zero;
            m_sleeping = true;
        }

        public void WakeUp() { m_sleeping = false; }

        private Vector3 VelocityChange(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return v * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                case ForceMode.Impulse: return v / mass;
                default: return v;
            }
        }

        // Bits 2, 4, 8 freeze x, y, z.
        private static Vector3 Mask(Vector3 v, int bits)
        {
            return new Vector3((bits & 2) != 0 ? 0f : v.x, (bits & 4) != 0 ? 0f : v.y, (bits & 8) != 0 ? 0f : v.z);
        }
    }

    public class Cloth : Component
    {
        private bool m_enabled = true;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public float friction { get; set; } = 0.5f;
    }
}
