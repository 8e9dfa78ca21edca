// The start (not part of the game): the TableTennis scene (table-tennis) as Unity would load it, built whole as a blank
// placeholder (see SceneRoots and PrefabBuilder), and the prefabs this sport loads.
using UnityEngine;

namespace Olympic.Host
{
    public static class TableTennisScene
    {
        public static void Build()
        {
            GameObject root = SceneRoots.Root("TableTennis", null);
            root.AddComponent<TableMaingame>();
            SceneRoots.Activate(SceneRoots.UIRoot(), root);
        }

        public static void RegisterPrefabs()
        {
        }
    }
}
