// The start (not part of the game): the Soccer scene (soccer) as Unity would load it, built whole as a blank
// placeholder (see SceneRoots and PrefabBuilder), and the prefabs this sport loads.
// The goal line lies across z = 32.9 (where the keeper predicts the ball), the mouth 7.32 wide and 2.44
// high, its plane a trigger the ball's sweep finds ("goalline1"), the posts and bar solid, the net behind;
// the keeper stands in the mouth with a trigger zone over the whole run-up, and the boards behind the goal
// end a shot that flies wide ("backboard"). The free kicks are taken 20 to 23 from the goal; each
// kick's camera stands behind the ball, turned 6.6 degrees left, as the kick turns the swipe 6.6 degrees
// right of the camera. A defender wall stands 9.15 ahead of the ball. Kicks must beat the keeper's body
// and the wall: a lofted or side-footed kick at the corner scores, one beside the posts misses.
using UnityEngine;
using static Olympic.Host.PrefabBuilder;

namespace Olympic.Host
{
    public static class SoccerScene
    {
        private static readonly Vector3[] Spots =
        {
            new Vector3(0f, 0.11f, 12f), new Vector3(-6f, 0.11f, 13f), new Vector3(6f, 0.11f, 13f), new Vector3(-3f, 0.11f, 10f),
        };

        public static void Build()
        {
            GameObject ui = SceneRoots.UIRoot();
            Camera uiCamera = ui.GetComponentInChildren<Camera>(true);
            GameObject root = SceneRoots.Root("Soccer", null);
            Vector3 goalCenter = new Vector3(0f, 1.22f, 32.9f);

            GameObject eye = Child(root, "MainCamera");
            eye.tag = "MainCamera";
            eye.AddComponent<Camera>().nearClipPlane = 0.5f;
            eye.AddComponent<Animation>();
            SoccerCamera camera = eye.AddComponent<SoccerCamera>();

            // By kick (and level): the keeper's share of random dives; the spots a kick may be taken
            // from (the middle one for the first kicks at level 1); defenders on.
            SoccerLevelManager level = Child(root, "SoccerLevelManager").AddComponent<SoccerLevelManager>();
            level.m_keeperRandomActionRatio = new float[] { 0.5f, 0.45f, 0.4f, 0.35f, 0.3f };
            level.rangeShotPosition = new int[] { 1, 1, 1, 1, 1, 2, 2, 3, 3, 4 };
            level.playDefenderCount = new int[] { 1, 2 };

            // The pool's templates: the ball (a child of the pooled object, which a kick's end recycles)
            // and a defender.
            GameObject pool = Child(root, "IngameObjectPool");
            pool.AddComponent<IngameObjectPool>();
            GameObject ball = Child(Child(pool, "Ball:3"), "SoccerBall");
            ball.tag = "ball";
            ball.AddComponent<Rigidbody>().mass = 8f;
            ball.AddComponent<SphereCollider>().radius = 0.11f;
            GameObject equipment = Child(ball, "SoccerEquipment");
            equipment.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
            PrefabBuilder.Build(equipment, typeof(SoccerEquipment));
            PrefabBuilder.Build(ball, typeof(SoccerBall));
            GameObject defender = Child(pool, "Defender:4");
            Trigger(defender, new Vector3(3f, 3f, 3f));
            PrefabBuilder.Build(defender, typeof(SoccerDefender));

            // The wall patterns, in the kick's space: none, one defender, two.
            SoccerDefenderManager defenders = Child(root, "SoccerDefenderManager").AddComponent<SoccerDefenderManager>();
            defenders.defenderPosition = Child(defenders.gameObject, "defenderPosition").transform;
            Child(defenders.defenderPosition.gameObject, "DefenderPattern_0");
            Child(Child(defenders.defenderPosition.gameObject, "DefenderPattern_1"), "Defender0").transform.localPosition = new Vector3(0f, 0f, 9.15f);
            GameObject wall = Child(defenders.defenderPosition.gameObject, "DefenderPattern_2");
            Child(wall, "Defender0").transform.localPosition = new Vector3(-0.35f, 0f, 9.15f);
            Child(wall, "Defender1").transform.localPosition = new Vector3(0.35f, 0f, 9.15f);

            SoccerGameSystem system = Child(root, "SoccerGameSystem").AddComponent<SoccerGameSystem>();
            system.aniCamera = camera;
            system.uiCamera = uiCamera;
            system.defenderManager = defenders;
            Elements(system, "goalAudioClip", 2);
            Elements(system, "missAudioClip", 2);
            Fill(system, system.gameObject, 0);
            SceneRoots.Fever(system.feverSystem);

            // The goal: keeper, line, posts and bar, net, the boards behind, the ground.
            SoccerGoalKeeper keeper = Child(root, "SoccerGoalKeeper").AddComponent<SoccerGoalKeeper>();
            keeper.transform.position = new Vector3(0f, 0f, 32.4f);
            keeper.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            Trigger(keeper.gameObject, new Vector3(24f, 8f, 28f)).center = new Vector3(0f, 4f, 13.9f);
            Fill(keeper, keeper.gameObject, 0);
            BasketballScene.Box(root, "goalline1", goalCenter, new Vector3(7.32f, 2.44f, 0.1f), true);
            SoccerGoalPost goalPost = Child(root, "SoccerGoalPost").AddComponent<SoccerGoalPost>();
            Clips(goalPost.gameObject.AddComponent<Animation>(), "FootballGoalPost", "FootballGoalPostGoal");
            SoccerNet net = Child(root, "SoccerNet").AddComponent<SoccerNet>();
            Clips(net.gameObject.AddComponent<Animation>(), "NetCenterTop");
            net.soccerGoalPost = goalPost;
            goalPost.goalPosts = new SoccerCollisionSound[]
            {
                Post(goalPost.gameObject, "LeftPost", new Vector3(-3.72f, 1.22f, 32.9f), new Vector3(0.12f, 2.44f, 0.12f)),
                Post(goalPost.gameObject, "RightPost", new Vector3(3.72f, 1.22f, 32.9f), new Vector3(0.12f, 2.44f, 0.12f)),
                Post(goalPost.gameObject, "Bar", new Vector3(0f, 2.5f, 32.9f), new Vector3(7.56f, 0.12f, 0.12f)),
            };
            SoccerCollisionSound netSound = Post(net.gameObject, "Net", new Vector3(0f, 1.3f, 34.5f), new Vector3(8f, 2.6f, 0.2f));
            netSound.m_objectName = SoccerCollisionSound.Control.StopControl;
            netSound.soccerNet = net;
            netSound.m_netRegion = SoccerNet.NetRegion.CenterTop;
            BasketballScene.Box(root, "backboard", new Vector3(0f, 1f, 40f), new Vector3(80f, 2f, 0.5f), false);
            BasketballScene.Box(root, "bottom", new Vector3(0f, -0.5f, 20f), new Vector3(100f, 1f, 100f), false);

            SoccerPlayer player = Child(root, "SoccerPlayer").AddComponent<SoccerPlayer>();
            player.dragHelper = player.gameObject.AddComponent<DragHelper2>();
            player.goalKeeper = keeper;
            player.goalCenter = Child(root, "goalCenter").transform;
            player.goalCenter.position = goalCenter;
            player.ballStartPosition = new Transform[Spots.Length];
            player.cameraInformation = new Transform[Spots.Length];
            for (int i = 0; i < Spots.Length; i++)
            {
                Quaternion toGoal = Quaternion.LookRotation(new Vector3(goalCenter.x - Spots[i].x, 0f, goalCenter.z - Spots[i].z));
                player.ballStartPosition[i] = Child(root, "ballStartPosition" + i).transform;
                player.ballStartPosition[i].position = Spots[i];
                player.ballStartPosition[i].rotation = toGoal;
                Quaternion look = Quaternion.Euler(5f, toGoal.eulerAngles.y - 6.6f, 0f);
                player.cameraInformation[i] = Child(root, "cameraInformation" + i).transform;
                player.cameraInformation[i].position = Spots[i] - look * Vector3.forward * 3.5f + Vector3.up * 1.7f;
                player.cameraInformation[i].rotation = look;
            }
            Elements(player, "targetPosition", 3);

            SoccerMainGame game = root.AddComponent<SoccerMainGame>();
            game.gameSystem = system;
            game.gameCamera = camera;
            game.uiCamera2D = uiCamera;
            game.soccerPlayer = player;
            game.soccerNet = net;
            game.soccerCollisionSound = new SoccerCollisionSound[] { goalPost.goalPosts[0], goalPost.goalPosts[1], goalPost.goalPosts[2], netSound };
            game.playTutorialNames = "PanelTutorial_Football3D";
            Elements(game, "audioVoxGoal", 5);
            Elements(game, "audioVoxMiss", 3);
            Elements(game, "audioVoxShoot", 3);
            Fill(game, root, 0);
            Clips(game.soccerBackground.animationObject, "FootballDefault", "FootballFever");
            SceneRoots.Activate(ui, root);
        }

        // The keeper and the defenders the wall is made of, one a rival's portrait: the animation with
        // the dives and falls the code plays, and the body that blocks the ball.
        public static void RegisterPrefabs()
        {
            string[] keeperClips =
            {
                "keeper_idle", "center_top", "left_bottom", "left_top", "right_bottom", "right_top",
                "short_left_bottom", "short_left_top", "short_right_bottom", "short_right_top", "dowm", "crash",
            };
            for (int i = 0; i < 8; i++)
            {
                Character("Keeper" + i, keeperClips, new Vector3(0.9f, 1.9f, 0.5f));
                Character("Defender" + i, new[] { "dowm", "jump" }, new Vector3(0.6f, 1.85f, 0.4f));
            }
        }

        private static void Character(string name, string[] clips, Vector3 body)
        {
            EngineLoop.RegisterPrefab("Character/Football/Prefab/Football_" + name, root =>
            {
                Animation animation = root.AddComponent<Animation>();
                foreach (string clip in clips)
                {
                    Clip(animation, clip, 1f).frameRate = 30f;
                }
                GameObject go = Child(root, "Body");
                go.tag = "hurdle";
                BoxCollider box = go.AddComponent<BoxCollider>();
                box.size = body;
                box.center = new Vector3(0f, body.y * 0.5f, 0f);
                PrefabBuilder.Build(go, typeof(SoccerSportItemMode));
            });
        }

        private static BoxCollider Trigger(GameObject owner, Vector3 size)
        {
            BoxCollider box = owner.AddComponent<BoxCollider>();
            box.size = size;
            box.center = new Vector3(0f, size.y * 0.5f, 0f);
            box.isTrigger = true;
            return box;
        }

        private static SoccerCollisionSound Post(GameObject parent, string name, Vector3 position, Vector3 size)
        {
            BoxCollider box = BasketballScene.Box(parent, "Untagged", position, size, false);
            box.gameObject.name = name;
            return box.gameObject.AddComponent<SoccerCollisionSound>();
        }
    }
}
