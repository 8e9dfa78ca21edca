// Stand-in for the Unity engine: renderers, materials, shaders, meshes and gizmos as plain state;
// nothing is drawn (not the real engine).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps only the state that scripts set and read back. Shaders come from a cache keyed by
    /// name, and materials hold plain maps of colours, textures and offsets. Renderers and mesh
    /// filters share their assets until material, materials or mesh is first read, and then copy
    /// them as Unity does.
    /// </summary>
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Fixed at 2000 for every shader, whereas Unity reports each shader's own queue, so
        /// transparent or overlay shaders sort the same as opaque ones here.
        /// </summary>
        public int renderQueue { get { return 2000; } }

        // Every shader name is known: the shader assets live in the build, not here.
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) { return null; }
            Shader shader;
            if (!s_shaders.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader();
                shader.name = name;
                s_shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        private Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        private Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
        private List<string> m_keywords = new List<string>();
        private int m_renderQueue = -1;

        private Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = string.Empty;
        }

        public Material(Material source)
        {
            name = source.name;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }

        // -1 (the default) means the shader's queue.
        public int renderQueue
        {
            get { return m_renderQueue >= 0 ? m_renderQueue : (shader != null ? shader.renderQueue : 2000); }
            set { m_renderQueue = value; }
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public string[] shaderKeywords
        {
            get { return m_keywords.ToArray(); }
            set { m_keywords = new List<string>(value ?? new string[0]); }
        }

        public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }

        public Color GetColor(string propertyName)
        {
            Color c;
            return m_colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return m_textures.TryGetValue(propertyName, out t) ? t : null;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { m_offsets[propertyName] = offset; }

        // A property counts once it has been set: the shader sources are not here.
        public bool HasProperty(string propertyName)
        {
            return m_colors.ContainsKey(propertyName) || m_textures.ContainsKey(propertyName) || m_offsets.ContainsKey(propertyName);
        }

        public void EnableKeyword(string keyword)
        {
            if (!m_keywords.Contains(keyword)) { m_keywords.Add(keyword); }
        }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            shader = mat.shader;
            m_colors = new Dictionary<string, Color>(mat.m_colors);
            m_textures = new Dictionary<string, Texture>(mat.m_textures);
            m_offsets = new Dictionary<string, Vector2>(mat.m_offsets);
            m_keywords = new List<string>(mat.m_keywords);
            m_renderQueue = mat.m_renderQueue;
        }
    }

    public class Renderer : Component
    {
        private bool m_enabled = true;
        private Material[] m_sharedMaterials = new Material[0];
        private bool m_ownMaterials;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;

        public Material sharedMaterial
        {
            get { return m_sharedMaterials.Length > 0 ? m_sharedMaterials[0] : null; }
            set
            {
                if (m_sharedMaterials.Length == 0) { m_sharedMaterials = new Material[1]; }
                m_sharedMaterials[0] = value;
                m_ownMaterials = false;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_sharedMaterials.Clone(); }
            set
            {
                m_sharedMaterials = value != null ? (Material[])value.Clone() : new Material[0];
                m_ownMaterials = false;
            }
        }

        // The first read gives the renderer its own copies of the shared materials, as in Unity.
        public Material material
        {
            get
            {
                MakeOwnMaterials();
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                MakeOwnMaterials();
                return sharedMaterials;
            }
            set { sharedMaterials = value; }
        }

        private void MakeOwnMaterials()
        {
            if (m_ownMaterials) { return; }
            for (int i = 0; i < m_sharedMaterials.Length; i++)
            {
                Material source = m_sharedMaterials[i];
                if (source == null) { continue; }
                Material copy = new Material(source);
                copy.name = source.name + " (Instance)";
                m_sharedMaterials[i] = copy;
            }
            m_ownMaterials = true;
        }

        // A box around the mesh of this object's MeshFilter, else a point at the transform.
        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                MeshFilter filter = GetComponent<MeshFilter>();
                if (filter == null || filter.sharedMesh == null) { return new Bounds(t.position, Vector3.zero); }
                Bounds local = filter.sharedMesh.bounds;
                Matrix4x4 m = t.localToWorldMatrix;
                Vector3 c = local.center;
                Vector3 e = local.extents;
                Bounds world = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z);
                    world.Encapsulate(m.MultiplyPoint3x4(c + corner));
                }
                return world;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;

        /// <summary>
        /// Does nothing in this stub, where Unity removes every point of the trail.
        /// </summary>
        public void Clear()
        {
        }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] m_positions = new Vector3[0];

        private Color m_startColor = Color.white;
        private Color m_endColor = Color.white;
        private float m_startWidth = 1f;
        private float m_endWidth = 1f;

        public void SetColors(Color start, Color end)
        {
            m_startColor = start;
            m_endColor = end;
        }

        public void SetWidth(float start, float end)
        {
            m_startWidth = start;
            m_endWidth = end;
        }

        public void SetVertexCount(int count) { System.Array.Resize(ref m_positions, count); }

        public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] m_vertices = new Vector3[0];
        private Vector3[] m_normals = new Vector3[0];
        private Vector2[] m_uv = new Vector2[0];
        private int[] m_triangles = new int[0];

        public Mesh()
        {
            name = string.Empty;
        }

        public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])m_normals.Clone(); } set { m_normals = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = (Vector2[])value.Clone(); } }
        /// <summary>
        /// Assigning triangles leaves bounds unchanged here, where Unity recalculates the bounding
        /// volume on that assignment. Code that builds a mesh must call RecalculateBounds, or set
        /// bounds, before Renderer.bounds reflects the new vertices.
        /// </summary>
        public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = (int[])value.Clone(); } }
        public Bounds bounds { get; set; }

        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Bounds b = new Bounds(m_vertices[0], Vector3.zero);
            for (int i = 1; i < m_vertices.Length; i++) { b.Encapsulate(m_vertices[i]); }
            bounds = b;
        }
    }

    public class MeshFilter : Component
    {
        private Mesh m_mesh;
        private bool m_ownMesh;

        public Mesh sharedMesh
        {
            get { return m_mesh; }
            set
            {
                m_mesh = value;
                m_ownMesh = false;
            }
        }

        // The first read gives the filter its own copy of a shared mesh, as in Unity.
        public Mesh mesh
        {
            get
            {
                if (!m_ownMesh && m_mesh != null)
                {
                    Mesh copy = new Mesh();
                    copy.name = m_mesh.name + " Instance";
                    copy.vertices = m_mesh.vertices;
                    copy.normals = m_mesh.normals;
                    copy.uv = m_mesh.uv;
                    copy.triangles = m_mesh.triangles;
                    copy.bounds = m_mesh.bounds;
                    m_mesh = copy;
                }
                m_ownMesh = true;
                return m_mesh;
            }
            set
            {
                m_mesh = value;
                m_ownMesh = true;
            }
        }
    }

    // Editor drawing aids; the draws do nothing, colour and matrix keep their state.
    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawFrustum(Vector3 center, float fov, float maxRange, float minRange, float aspect)
        {
        }
    }
}
