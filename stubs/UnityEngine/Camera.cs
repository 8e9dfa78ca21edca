// Stand-in for the Unity engine: Camera, its settings and the perspective/orthographic projection math
// between world, viewport and screen points (not the real engine; nothing is drawn).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private float m_aspect = -1f;

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; } = new Color(0.192156866f, 0.3019608f, 0.4745098f, 0f);
        // Normalized viewport rectangle on the screen.
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        // Unity's old name for fieldOfView.
        public float fov { get { return fieldOfView; } set { fieldOfView = value; } }

        // Width / height of the camera's pixel rectangle unless set.
        public float aspect
        {
            get
            {
                if (m_aspect > 0f) { return m_aspect; }
                Rect r = pixelRect;
                return r.height > 0f ? r.width / r.height : 1f;
            }
            set { m_aspect = value; }
        }

        public Rect pixelRect
        {
            get
            {
                Rect r = rect;
                return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height);
            }
        }

        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                // Falls back to the first enabled camera when none is tagged MainCamera, unlike
                // Unity, which returns null then.
                Camera first = null;
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (!c.enabled) { continue; }
                    if (c.CompareTag("MainCamera")) { return c; }
                    if ((object)first == null) { first = c; }
                }
                return first;
            }
        }

        // Viewport x, y in 0..1 across the camera's rectangle; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfHeight = orthographic ? orthographicSize : local.z * HalfFovTan;
            float halfWidth = halfHeight * aspect;
            return new Vector3(0.5f + 0.5f * local.x / halfWidth, 0.5f + 0.5f * local.y / halfHeight, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographic ? orthographicSize : position.z * HalfFovTan;
            float halfWidth = halfHeight * aspect;
            Vector3 local = new Vector3((position.x * 2f - 1f) * halfWidth, (position.y * 2f - 1f) * halfHeight, position.z);
            Transform t = transform;
            return t.position + t.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        // From the near plane through the point.
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Transform t = transform;
            Vector3 direction = orthographic ? t.rotation * Vector3.forward : origin - t.position;
            return new Ray(origin, direction);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        private float HalfFovTan { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        // Left, right, bottom, top, near, far; normals point inward.
        internal Plane[] GetFrustumPlanes()
        {
            Transform t = transform;
            Quaternion rot = t.rotation;
            Vector3 pos = t.position;
            Vector3[] normals = new Vector3[6];
            Vector3[] points = new Vector3[6];
            if (orthographic)
            {
                float halfHeight = orthographicSize;
                float halfWidth = halfHeight * aspect;
                normals[0] = Vector3.right; points[0] = new Vector3(-halfWidth, 0f, 0f);
                normals[1] = Vector3.left; points[1] = new Vector3(halfWidth, 0f, 0f);
                normals[2] = Vector3.up; points[2] = new Vector3(0f, -halfHeight, 0f);
                normals[3] = Vector3.down; points[3] = new Vector3(0f, halfHeight, 0f);
            }
            else
            {
                float tanHalfHeight = HalfFovTan;
                float tanHalfWidth = tanHalfHeight * aspect;
                normals[0] = new Vector3(1f, 0f, tanHalfWidth);
                normals[1] = new Vector3(-1f, 0f, tanHalfWidth);
                normals[2] = new Vector3(0f, 1f, tanHalfHeight);
                normals[3] = new Vector3(0f, -1f, tanHalfHeight);
            }
            normals[4] = Vector3.forward; points[4] = new Vector3(0f, 0f, nearClipPlane);
            normals[5] = Vector3.back; points[5] = new Vector3(0f, 0f, farClipPlane);
            Plane[] planes = new Plane[6];
            for (int i = 0; i < planes.Length; i++)
            {
                planes[i] = new Plane(rot * normals[i], pos + rot * points[i]);
            }
            return planes;
        }
    }
}
