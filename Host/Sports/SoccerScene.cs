// The start (not part of the game): the Soccer scene (soccer) as Unity would load it, built whole as a blank
// placeholder (see SceneRoots and PrefabBuilder), and the prefabs this sport loads.
using UnityEngine;

namespace Olympic.Host
{
    public static class SoccerScene
    {
        public static void Build()
        {
            GameObject root = SceneRoots.Root("Soccer", null);
            root.AddComponent<SoccerMainGame>();
            SceneRoots.Activate(SceneRoots.UIRoot(), root);
        }

        public static void RegisterPrefabs()
        {
        }
    }
}
