// The start (not part of the game): the Basketball scene (basketball) as Unity would load it, built whole as a blank
// placeholder (see SceneRoots and PrefabBuilder), and the prefabs this sport loads.
// The camera stands at the origin and looks down -z, where the picker throws. The hoop hangs 10.25 ahead
// at the height where a throw from the lower middle of the screen, dragged straight up by a quarter to a
// third of its height, comes down: its two goal lines (triggers) lie one under the other, the backboard
// stands behind, and the dead-line zone (a trigger) starts just under them, so a ball that falls out of
// it without crossing both lines is a miss. The floor lies low enough that the balls waiting below the
// camera do not touch it.
using UnityEngine;
using static Olympic.Host.PrefabBuilder;

namespace Olympic.Host
{
    public static class BasketballScene
    {
        public static void Build()
        {
            GameObject ui = SceneRoots.UIRoot();
            Camera uiCamera = ui.GetComponentInChildren<Camera>(true);
            GameObject root = SceneRoots.Root("Basketball", null);

            GameObject eye = Child(root, "MainCamera");
            eye.tag = "MainCamera";
            eye.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            Camera gameCamera = eye.AddComponent<Camera>();
            BasketBallCamera camera = eye.AddComponent<BasketBallCamera>();
            camera.movePosition = 1.5f;

            BasketBallGameSystem system = Child<BasketBallGameSystem>(root, "BasketBallGameSystem");
            SceneRoots.Fever(system.feverSystem);
            Child<BasketBallLevelManager>(root, "BasketBallLevelManager");

            BasketBallManager manager = Child(root, "BasketBallManager").AddComponent<BasketBallManager>();
            manager.basketBallCamera = camera;
            for (int i = 0; i < 4; i++)
            {
                GameObject go = Child(manager.gameObject, "BasketBall" + i);
                go.tag = "ball";
                go.AddComponent<Rigidbody>().mass = 2f;
                go.AddComponent<SphereCollider>().radius = 0.12f;
                BasketBall ball = go.AddComponent<BasketBall>();
                ball.parentTransform = manager.transform;
                ball.objectBall = Child(go, "objectBall");
                ball.objectBall.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
                PrefabBuilder.Build(ball.objectBall, typeof(BasketBallEquipment));
                Elements(ball, "audioBounceSound", 2);
                Fill(ball, go, 0);
            }

            BasketBallPicker picker = Child(root, "BasketBallPicker").AddComponent<BasketBallPicker>();
            picker.basketBallManager = manager;
            picker.gameCamera = gameCamera;
            picker.uiCamera = uiCamera;

            BasketBallHoopStand hoopStand = Child(root, "BasketBallHoopStand").AddComponent<BasketBallHoopStand>();
            hoopStand.transform.position = new Vector3(0f, 0.5f, -10.25f);
            hoopStand.moveObject = Child(hoopStand.gameObject, "moveObject");
            hoopStand.ringObject = Child(hoopStand.moveObject, "ringObject");
            Box(hoopStand.ringObject, "goalline1", new Vector3(0f, 0f, 0f), new Vector3(0.45f, 0.05f, 0.45f), true);
            Box(hoopStand.ringObject, "goalline2", new Vector3(0f, -0.3f, 0f), new Vector3(0.45f, 0.05f, 0.45f), true);
            Box(hoopStand.ringObject, "backboard", new Vector3(0f, 0.5f, -0.4f), new Vector3(1.8f, 1.05f, 0.05f), false);
            Box(root, "balldeadline", new Vector3(0f, 9.6f, -8f), new Vector3(20f, 20f, 20f), true);
            Box(root, "bottom", new Vector3(0f, -5.5f, -8f), new Vector3(40f, 1f, 40f), false);

            BasketBallMainGame game = root.AddComponent<BasketBallMainGame>();
            game.gameSystem = system;
            game.gameCamera = camera;
            game.uiCamera2D = uiCamera;
            game.basketBallCamera = camera;
            game.basketBallManager = manager;
            game.basketBallPicker = picker;
            game.basketBallHoopStand = hoopStand;
            game.playTutorialNames = "PanelTutorial_BasketBall3D";
            Elements(game, "audioVoxQaurter", 5);
            Elements(game, "audioVoxCount", 4);
            Fill(game, root, 0);
            SceneRoots.Activate(ui, root);
        }

        public static void RegisterPrefabs()
        {
        }

        /// <summary>
        /// A box collider of the tag and its name, placed at a local position under the parent.
        /// </summary>
        public static BoxCollider Box(GameObject parent, string tag, Vector3 position, Vector3 size, bool trigger)
        {
            GameObject go = Child(parent, tag);
            go.tag = tag;
            go.transform.localPosition = position;
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = size;
            box.isTrigger = trigger;
            return box;
        }
    }
}
