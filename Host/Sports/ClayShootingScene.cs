// The start (not part of the game): the ClayShooting scene (skeet) as Unity would load it, built whole as a blank
// placeholder (see SceneRoots and PrefabBuilder), and the prefabs this sport loads.
using UnityEngine;

namespace Olympic.Host
{
    public static class ClayShootingScene
    {
        public static void Build()
        {
            GameObject root = SceneRoots.Root("ClayShooting", null);
            root.AddComponent<ClayMaingame>();
            SceneRoots.Activate(SceneRoots.UIRoot(), root);
        }

        public static void RegisterPrefabs()
        {
        }
    }
}
