// The start (not part of the game): the Basketball scene (basketball) as Unity would load it, built whole as a blank
// placeholder (see SceneRoots and PrefabBuilder), and the prefabs this sport loads.
using UnityEngine;

namespace Olympic.Host
{
    public static class BasketballScene
    {
        public static void Build()
        {
            GameObject root = SceneRoots.Root("Basketball", null);
            root.AddComponent<BasketBallMainGame>();
            SceneRoots.Activate(SceneRoots.UIRoot(), root);
        }

        public static void RegisterPrefabs()
        {
        }
    }
}
