// Stand-in for the Unity engine: Physics, colliders and Rigidbody (not the real engine). A plain world steps
// in the fixed update (PhysicsWorld): bodies fly under gravity, box and sphere colliders take rays and
// triggers; other colliders have no shape and are never hit.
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
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            foreach (RaycastHit hit in hits)
            {
                if ((object)hitInfo.collider == null || hit.distance < hitInfo.distance)
                {
                    hitInfo = hit;
                }
            }
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return PhysicsWorld.RaycastAll(ray, maxDistance, layerMask);
        }

        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return new RaycastHit[0];
        }
    }

    public struct RaycastHit
    {
        private Vector3 m_point;
        private Vector3 m_normal;
        private float m_distance;
        private Collider m_collider;

        public Vector3 point { get { return m_point; } set { m_point = value; } }
        public Vector3 normal { get { return m_normal; } set { m_normal = value; } }
        public float distance { get { return m_distance; } set { m_distance = value; } }
        public Collider collider { get { return m_collider; } }
        public Transform transform { get { return m_collider != null ? m_collider.transform : null; } }

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            m_collider = collider;
            m_point = point;
            m_normal = normal;
            m_distance = distance;
        }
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

        // The point of the shape nearest to a world point (the point itself inside it); false for a
        // collider without a shape.
        internal virtual bool ClosestPoint(Vector3 point, out Vector3 closest)
        {
            closest = point;
            return false;
        }

        // Where a ray from outside enters the shape.
        internal virtual bool Raycast(Ray ray, float maxDistance, out float distance)
        {
            distance = 0f;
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

        internal override bool ClosestPoint(Vector3 point, out Vector3 closest)
        {
            Vector3 d = point - WorldCenter;
            closest = d.magnitude <= WorldRadius ? point : WorldCenter + d.normalized * WorldRadius;
            return true;
        }

        internal override bool Raycast(Ray ray, float maxDistance, out float distance)
        {
            Vector3 m = ray.origin - WorldCenter;
            float b = Vector3.Dot(m, ray.direction);
            float c = m.sqrMagnitude - WorldRadius * WorldRadius;
            float disc = b * b - c;
            distance = -b - Mathf.Sqrt(Mathf.Max(disc, 0f));
            return c > 0f && disc >= 0f && distance >= 0f && distance <= maxDistance;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool ClosestPoint(Vector3 point, out Vector3 closest)
        {
            Vector3 p = transform.InverseTransformPoint(point) - center;
            Vector3 h = size * 0.5f;
            p = new Vector3(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y), Mathf.Clamp(p.z, -h.z, h.z));
            closest = transform.TransformPoint(p + center);
            return true;
        }

        // Slabs in the box's own space; the ray's parameter stays the world distance there.
        internal override bool Raycast(Ray ray, float maxDistance, out float distance)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            Vector3 h = size * 0.5f;
            float near = 0f;
            float far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f)
                {
                    if (Mathf.Abs(o[i]) > h[i]) { distance = 0f; return false; }
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i];
                float t2 = (h[i] - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            // A ray that starts inside the box does not hit it.
            return near <= far && near > 0f;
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
