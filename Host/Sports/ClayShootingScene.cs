// The start (not part of the game): the ClayShooting scene (skeet) as Unity would load it, built whole as a blank
// placeholder (see SceneRoots and PrefabBuilder), and the prefabs this sport loads.
// The shooter stands at the station at the origin, eye 1.5 m up, looking down +z; the high house on the
// left and the low house on the right throw the pigeons across the field 40 to 45 m in front.
using UnityEngine;
using static Olympic.Host.PrefabBuilder;

namespace Olympic.Host
{
    public static class ClayShootingScene
    {
        private static readonly Vector3 Eye = new Vector3(0f, 1.5f, 0f);

        public static void Build()
        {
            GameObject ui = SceneRoots.UIRoot();
            GameObject root = SceneRoots.Root("ClayShooting", null);
            ClayMaingame game = root.AddComponent<ClayMaingame>();
            game.playTutorialNames = "PanelTutorial_Skeet3D";
            game.uiCamera2D = ui.transform.GetChild(0).GetComponent<Camera>();

            ClayGameSystem system = Child<ClayGameSystem>(root, "gameSystem");
            // A broken pigeon is a fever point; ten make the max fever, which lasts ten seconds.
            system.feverSystem.oneAddPoint = new float[] { 1f, 1f };
            system.feverSystem.feverTerm = new float[] { 0f, 10f };
            system.feverSystem.decreaseGaugeInSecond = new float[] { 0.05f, 1f };
            game.gameSystem = system;

            GameObject eye = Child(root, "MainCamera", Eye);
            eye.tag = "MainCamera";
            eye.AddComponent<Camera>();
            Clips(eye.AddComponent<Animation>(), 1f, "SkeetCameraIntro");
            game.gameCamera = (ClayCamera)PrefabBuilder.Build(eye, typeof(ClayCamera));
            game.inGame2DUI = Child<ClayUI>(root, "ClayUI");

            // The gun, held low right; a tap fires once its pump delay has passed.
            game.clayFire = Child<ClayFire>(root, "clayFire");
            game.clayFire.transform.position = Eye + new Vector3(0.3f, -0.3f, 0.5f);
            ClayGun gun = (ClayGun)PrefabBuilder.Build(game.clayFire.clayGun, typeof(ClayGun));
            gun.pressedDelay = 0.3f;
            gun.shotAnimation = "Shot";
            gun.feverShotAnimation = "FeverShot";
            Clips(gun.gameObject.AddComponent<Animation>(), "Shot", "FeverShot");
            gun.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);

            // The six throws (TargetTrajectory's order): from the left house and the right, low with a
            // high arc, middle with a lower one, high and flat (ClayDefine.trajectoryRange lifts them).
            game.clayTargetShooter = Child<ClayTargetShooter>(root, "clayTargetShooter");
            for (int i = 0; i < (int)ClayDefine.TargetTrajectory.count; ++i)
            {
                float side = i % 2 == 0 ? -1f : 1f;
                float height = (i / 2) * 6f;
                GameObject trajectory = Child(game.clayTargetShooter.gameObject, "Trajectory" + i);
                Child(trajectory, "StartMin", new Vector3(30f * side, height, 40f));
                Child(trajectory, "StartMax", new Vector3(28f * side, height + 1f, 45f));
                Child(trajectory, "EndMin", new Vector3(-28f * side, height * 0.5f, 40f));
                Child(trajectory, "EndMax", new Vector3(-30f * side, height * 0.5f + 1f, 45f));
                trajectory.AddComponent<ClayTargetTrajectory>().tragetSpeedRivision = 1f;
            }

            // The pigeons the houses throw, pooled.
            IngameObjectPool pool = Child<IngameObjectPool>(root, "IngameObjectPool");
            Child<ClayTarget>(pool.gameObject, "ClayPigeon:4");

            game.clayEffectManager = Child<ClayEffectManager>(root, "clayEffectManager");
            Elements(game.clayEffectManager, "effectMiss", 3);
            Elements(game.clayEffectManager, "effectDiscHit", 3);
            Fill(game, root, 0);
            SceneRoots.Activate(ui, root);
        }

        public static void RegisterPrefabs()
        {
            // The four seats of the bracket, the layouts of each stage, its stage calls.
            Popup("PanelHUDInOutroSkeet", typeof(UIPopupPanelSkeetHUDInOutro), c =>
            {
                Elements(c, "players", IngameRankingSystem.TOTAL_PLAYER_COUNT);
                foreach (string layout in new[] { "gobjSemiFinal", "gobjFinal", "gobjMatch2P", "gobjMatch3P", "gobjMatch4P" })
                {
                    Elements(c, layout, 1);
                }
                Prefabs.SportAudio(c);
            });
            // The four shooters of the semifinal and the two of a final (the score bar's thirteen
            // clips on the first), the marks of the two who go through, two boost icons.
            Popup("PanelHUDSkeet", typeof(UIPopupPanelSkeetHUD), c =>
            {
                Elements(c, "players4P", IngameRankingSystem.TOTAL_PLAYER_COUNT);
                Elements(c, "players2P", 2);
                Clips(Get<UIPopupPanelSkeetHUD.Player[]>(c, "players2P")[0].animate, "Clip12");
                Elements(c, "gobj4P", 1);
                Elements(c, "gobj2P", 1);
                Elements(c, "gobjWin", 2);
                foreach (GameObject win in Get<GameObject[]>(c, "gobjWin"))
                {
                    Clips(win.AddComponent<Animation>(), "Clip0", "Clip1", "Clip2", "Clip3");
                }
                Elements(c, "spriteItem", 2);
            });
            // A station's standing (a plate for each of the two seats every stage has), shown for two
            // seconds.
            Popup("PanelHUDSkeetResult", typeof(UIPopupPanelSkeetHUDResult), c =>
            {
                Elements(c, "players", 2);
                Elements(c, "gobjWins", 2);
                foreach (GameObject win in Get<GameObject[]>(c, "gobjWins"))
                {
                    Clips(win.AddComponent<Animation>(), "Clip0", "Clip1");
                }
                ((UIPopupPanel)c).animationObject.GetClip("In").length = 2f;
            });
        }
    }
}
