// The start (not part of the game): the Archery scene (archery) as Unity would load it, built whole as a blank
// placeholder (see SceneRoots and PrefabBuilder), and the prefabs this sport loads.
using UnityEngine;

namespace Olympic.Host
{
    public static class ArcheryScene
    {
        public static void Build()
        {
            GameObject root = SceneRoots.Root("Archery", null);
            root.AddComponent<ArcheryMainGame>();
            SceneRoots.Activate(SceneRoots.UIRoot(), root);
        }

        public static void RegisterPrefabs()
        {
        }
    }
}
