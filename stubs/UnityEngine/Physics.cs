// Stand-in for the Unity engine: Physics, colliders and Rigidbody. There is no physics engine: rays and sphere
// casts hit sphere and box colliders (other colliders, and the physics of bodies, are not simulated), and
// bodies only keep their state and the plain velocity arithmetic (not the real engine).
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
                if (collider.enabled && (layerMask & (1 << collider.gameObject.layer)) != 0
                    && collider.Intersect(ray, radius, out distance) && distance <= maxDistance)
                {
                    RaycastHit hit = new RaycastHit();
                    hit.distance = distance;
                    hit.point = ray.GetPoint(distance);
                    hit.normal = (hit.point - collider.transform.position).normalized;
                    hit.m_collider = collider;
                    hits.Add(hit);
                }
            }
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

        // Whether a sphere of the radius swept along the ray touches the shape, and how far along.
        internal virtual bool Intersect(Ray ray, float radius, out float distance)
        {
            distance = 0f;
            return false;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override bool Intersect(Ray ray, float castRadius, out float distance)
        {
            float reach = radius + castRadius;
            Vector3 toCenter = transform.TransformPoint(center) - ray.origin;
            float along = Vector3.Dot(toCenter, ray.direction);
            float apart = toCenter.sqrMagnitude - along * along;
            float half = apart <= reach * reach ? Mathf.Sqrt(reach * reach - apart) : -1f;
            distance = Mathf.Max(along - half, 0f);
            return half >= 0f && along + half >= 0f;
        }
    }

    // A box in the object's own axes and scale.
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Intersect(Ray ray, float castRadius, out float distance)
        {
            Vector3 origin = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 step = transform.InverseTransformPoint(ray.origin + ray.direction) - center - origin;
            Vector3 scale = transform.lossyScale;
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float half = size[axis] * 0.5f + castRadius / Mathf.Max(Mathf.Abs(scale[axis]), 1e-6f);
                if (Mathf.Abs(step[axis]) < 1e-9f)
                {
                    if (Mathf.Abs(origin[axis]) > half) { near = float.PositiveInfinity; }
                    continue;
                }
                float a = (-half - origin[axis]) / step[axis];
                float b = (half - origin[axis]) / step[axis];
                near = Mathf.Max(near, Mathf.Min(a, b));
                far = Mathf.Min(far, Mathf.Max(a, b));
            }
            distance = Mathf.Max(near, 0f);
            return near <= far && far >= 0f;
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

        // The velocity change the force gives in one physics step (Force, Acceleration) or at once.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) { return; }
            m_velocity += Mask(VelocityChange(force, mode), (int)constraints);
            m_sleeping = false;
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
