// The start (not part of the game): the Archery scene (archery) as Unity would load it, built whole as a blank
// placeholder (see SceneRoots and PrefabBuilder), and the prefabs this sport loads.
// The range runs along +z: the shooting line at z = 85 (ArcheryTarget.Play puts the target the level's
// distance beyond it), the archer's eye 1.5 m up, the target face at the same height, square to the line.
using UnityEngine;
using static Olympic.Host.PrefabBuilder;

namespace Olympic.Host
{
    public static class ArcheryScene
    {
        private static readonly Vector3 Eye = new Vector3(0f, 1.5f, 85f);

        public static void Build()
        {
            GameObject ui = SceneRoots.UIRoot();
            Camera uiCamera = ui.transform.GetChild(0).GetComponent<Camera>();
            GameObject root = SceneRoots.Root("Archery", null);
            ArcheryMainGame game = root.AddComponent<ArcheryMainGame>();
            game.playTutorialNames = "PanelTutorial_Archery3D";
            game.uiCamera2D = uiCamera;

            ArcheryGameSystem system = Child<ArcheryGameSystem>(root, "gameSystem");
            // A gold arrow is a fever point; five make the max fever, which runs down in a few arrows.
            system.feverSystem.oneAddPoint = new float[] { 1f, 1f };
            system.feverSystem.feverTerm = new float[] { 0f, 5f };
            system.feverSystem.decreaseGaugeInSecond = new float[] { 0.02f, 0.2f };
            Elements(system, "missAudioClip", 2);
            game.gameSystem = system;
            Child<ArcheryTimer>(root, "ArcheryTimer");
            Child<ArcheryLevelManager>(root, "ArcheryLevelManager");

            // The aiming camera looks from the eye at the target; each arrow starts aimed low right of
            // the gold (Random.Range never picks the last start), and the player's drag brings it on.
            game.archeryCamera = CameraPart<ArcheryCamera>(root, "archeryCamera", Eye);
            game.archeryCamera.tag = "MainCamera";
            game.archeryCamera.transformStartPosition = new Transform[]
            {
                Child(root, "StartPosition0", Eye + new Vector3(0.3f, -0.2f, 0f)).transform,
                Child(root, "StartPosition1", Eye + new Vector3(-0.3f, 0.2f, 0f)).transform
            };
            game.gameCamera = game.archeryCamera;
            game.archeryActionCamera = CameraPart<ArcheryActionCamera>(root, "archeryActionCamera", Eye);
            game.archeryFollowCamera = CameraPart<ArcheryFollowCamera>(root, "archeryFollowCamera", Eye);
            game.archeryFollowCamera.resultCamera.gameObject.AddComponent<Camera>();

            game.archeryPlayer = Player(root, uiCamera);
            game.archeryTarget = Target(root);

            // The item box's collider is the child an arrow strikes.
            game.archeryItemBox = Child<ArcheryItemBox>(root, "archeryItemBox");
            GameObject itemCollider = Child(game.archeryItemBox.gameObject, "Collider");
            itemCollider.AddComponent<BoxCollider>();
            itemCollider.tag = "item";
            game.itemBoxBase = game.archeryItemBox;
            game.archeryUI = Child<ArcheryUI>(root, "archeryUI");
            game.inGame2DUI = game.archeryUI;

            // The arrows the bow takes, pooled.
            IngameObjectPool pool = Child<IngameObjectPool>(root, "IngameObjectPool");
            Arrow(Child(pool.gameObject, "ArcheryArrow:4"));

            Fill(game, root, 0);
            // Sets 1 to 4 are called out (the fifth is the final), two calls per score, a light and a strong wind.
            Elements(game, "audioVoxSet", 4);
            Elements(game, "audioVoxScore", 20);
            Elements(game, "audioWind", 2);
            SceneRoots.Activate(ui, root);
        }

        // The archer: the bow with its pose clips (Draw's length is the full draw), the draw range the
        // arrow slides along, and how the drag aims and the wind carries.
        private static ArcheryPlayer Player(GameObject root, Camera uiCamera)
        {
            GameObject go = Child(root, "archeryPlayer", Eye + new Vector3(0f, -0.1f, 0f));
            ArcheryPlayer player = go.AddComponent<ArcheryPlayer>();
            player.uiCamera = uiCamera;
            player.controlReception = 0.01f;
            player.windSpeedRatio = 0.1f;
            player.distanceRatio = 0.01f;
            GameObject bowObject = Child(go, "bow", new Vector3(0.15f, 1.4f, 85.3f));
            Clips(Child(bowObject, "BowResource").AddComponent<Animation>(), 1f, "Idle", "Draw");
            player.bow = (ArcheryBow)PrefabBuilder.Build(bowObject, typeof(ArcheryBow));
            player.bow.bowRenderer.sharedMaterial = new Material((Shader)null);
            Elements(player.bow, "drawRange", 2);
            player.bow.drawRange[0].localPosition = new Vector3(0f, 0f, 0.1f);
            player.bow.drawRange[1].localPosition = new Vector3(0f, 0f, -0.5f);
            player.bow.reloadTransform.localPosition = new Vector3(0.2f, -0.3f, -0.3f);
            player.bow.startTransform.localPosition = new Vector3(0f, 0f, 0.6f);
            player.bow.introTransform.localPosition = new Vector3(0.15f, -0.6f, 0.3f);
            Fill(player, go, 0);
            return player;
        }

        // The target face (its rings are ArcheryDefine's, 1.22 m across) on a stand that Play moves to
        // the level's distance; the face's collider is what the aiming ray and the arrows strike.
        private static ArcheryTarget Target(GameObject root)
        {
            GameObject stand = Child(root, "TargetStand", Eye + new Vector3(0f, 0f, 50f));
            GameObject face = Child(stand, "archeryTarget");
            face.tag = "soccer_target1";
            face.AddComponent<BoxCollider>().size = new Vector3(1.6f, 1.6f, 0.1f);
            ArcheryTarget target = face.AddComponent<ArcheryTarget>();
            target.targetPosition = stand.transform;
            Elements(target, "targetHit", ArcheryDefine.targetArea.Length);
            foreach (GameObject ring in target.targetHit)
            {
                ring.SetActive(false);
            }
            return target;
        }

        // An arrow: its shaft and wing (found by name), head and tail pivots 0.75 m apart, the trail
        // and the hit and fever particles.
        private static void Arrow(GameObject go)
        {
            GameObject resource = Child(go, "ArrowResource");
            Child(resource, "arrow_wing").AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
            ArcheryArrow arrow = (ArcheryArrow)PrefabBuilder.Build(go, typeof(ArcheryArrow));
            Elements(arrow, "particle", 2);
            Elements(arrow, "hitAudio", 3);
            Elements(arrow, "pivot", 2);
            arrow.pivot[0].localPosition = new Vector3(0f, 0f, 0.75f);
            arrow.trailMaterial = new Material[] { new Material((Shader)null) };
        }

        private static T CameraPart<T>(GameObject parent, string name, Vector3 position) where T : Component
        {
            GameObject go = Child(parent, name, position);
            go.AddComponent<Camera>();
            return (T)PrefabBuilder.Build(go, typeof(T));
        }

        public static void RegisterPrefabs()
        {
            // The two archers' plates, the clips the score lead plays, the wind gauge's clip (the
            // next arrow waits for it), the arrow score's clips (10, 9, the rest) and its calls (10,
            // 8 and 9, 6 and 7), two boost icons.
            Popup("PanelHUDArchery", typeof(UIPopupPanelArcheryHUD), c =>
            {
                Elements(c, "players", 2);
                Elements(c, "spriteItem", 2);
                Elements(c, "aoudioPlayScore", 3);
                Clips(Get<Animation>(c, "animationScore"), "HUD_Score2P_Default", "HUD_Score2P_Me1", "HUD_Score2P_Me2", "HUD_Score2P_Me3",
                    "HUD_Score2P_Me4", "HUD_Score2P_Opponent1", "HUD_Score2P_Opponent2", "HUD_Score2P_Opponent3", "HUD_Score2P_Opponent4");
                Animation wind = Get<GameObject>(c, "objectWindSpeed").AddComponent<Animation>();
                wind.clip = Clip(wind, "WindSpeed", 1f);
                Clips(Get<GameObject>(c, "objectScore").AddComponent<Animation>(), 1f, "Score10", "Score9", "Score");
            });
            // Five sets a side; its in clip (set won, lost, tied) counts the set points up halfway.
            Popup("PanelHUDArcheryResult", typeof(UIPopupPanelArcheryHUDResult), c =>
            {
                Elements(c, "labelMyScore", 5);
                Elements(c, "labelOtherScore", 5);
                Elements(c, "players", 2);
                for (int i = 0; i < 3; i++)
                {
                    AnimationClip clip = ((UIPopupPanel)c).animationObject.GetClip("Clip" + i);
                    clip.length = 2f;
                    clip.AddEvent(new AnimationEvent { functionName = "OnSetPointUp", time = 1f });
                }
            });
        }
    }
}
