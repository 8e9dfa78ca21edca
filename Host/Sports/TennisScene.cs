// The start (not part of the game): the Tennis scene (tennis) as Unity would load it, built whole as a blank
// placeholder (see SceneRoots and PrefabBuilder), and the prefabs this sport loads.
using UnityEngine;

namespace Olympic.Host
{
    public static class TennisScene
    {
        public static void Build()
        {
            GameObject root = SceneRoots.Root("Tennis", null);
            root.AddComponent<TennisMainGame>();
            SceneRoots.Activate(SceneRoots.UIRoot(), root);
        }

        public static void RegisterPrefabs()
        {
        }
    }
}
