// Stand-in for the Unity engine: LayerMask, a bit mask of layers with Unity's built-in layer names (not the real engine).
namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers, then the project's own (from 8) that the code asks for by name; their
        // numbers live in the editor settings, which are not here.
        private static readonly string[] s_layerNames = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "GUI", "Bottom" };

        private int m_mask;

        public int value { get { return m_mask; } set { m_mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_mask = intVal;
            return mask;
        }

        // -1 for a name that is no layer, as in Unity.
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < s_layerNames.Length; i++)
            {
                if (s_layerNames[i] != null && s_layerNames[i] == layerName) { return i; }
            }
            return -1;
        }
    }
}
