// The start (not part of the game): the Tennis scene (tennis) as Unity would load it, built whole as a blank
// placeholder (see SceneRoots and PrefabBuilder), and the prefabs this sport loads.
// The court lies along z with the net along x at z = 0 (1 high): court A, the player's, at z < 0, court B,
// the opponent's, at z > 0; the camera stands behind court A looking down the court. Each court area is four
// points on the ground: 0-1 its edge away from the net, 2-3 its edge at the net side.
using System.Collections.Generic;
using UnityEngine;
using static Olympic.Host.PrefabBuilder;

namespace Olympic.Host
{
    public static class TennisScene
    {
        public static void Build()
        {
            GameObject root = SceneRoots.Root("Tennis", null);
            GameObject ui = SceneRoots.UIRoot();
            TennisMainGame game = root.AddComponent<TennisMainGame>();
            game.playTutorialNames = "PanelTutorial_Tennis3D";
            GameObject cameraObject = Child(root, "MainCamera");
            TennisCamera camera = cameraObject.AddComponent<TennisCamera>();
            camera.cameraTennis = cameraObject.AddComponent<Camera>();
            Fill(camera, cameraObject, 0);
            camera.transform.position = new Vector3(0f, 4f, -18f);
            camera.transform.rotation = Quaternion.Euler(10f, 0f, 0f);
            camera.minTimeScale = 0.2f;
            camera.ratioRange = new Vector3(0.3f, 0f, 0f);
            camera.moveSpeed = new Vector3(2f, 2f, 2f);
            Clips(camera.racket.AddComponent<Animation>(), "Idle", "SwingL", "SwingR");
            TennisGameSystem system = Child<TennisGameSystem>(root, "TennisGameSystem");
            SceneRoots.Game(game, ui, system, camera, Child<TennisUI>(root, "TennisUI"));
            Elements(game, "audioWon", 2);
            Elements(game, "audioLose", 2);
            Elements(game, "audioVoxScore", 10);
            Child<TennisLevelManager>(root, "TennisLevelManager");
            Child<TennisBall>(root, "TennisBall");

            TennisCourtInformation court = Child<TennisCourtInformation>(root, "Court");
            court.netPoints = new[] { Child(root, "Net0", new Vector3(-6f, 1f, 0f)).transform, Child(root, "Net1", new Vector3(6f, 1f, 0f)).transform };
            court.areas = new[] { CourtSide(root, -1f), CourtSide(root, 1f) };
            // The ground the swipe is laid on ("Bottom").
            GameObject ground = Child(root, "Ground", new Vector3(0f, -0.05f, 0f));
            ground.layer = LayerMask.NameToLayer("Bottom");
            ground.AddComponent<BoxCollider>().size = new Vector3(400f, 0.1f, 400f);

            // The player swipes on court A; the opponent's shots follow the level's receive area and speed.
            TennisEnemy player = Enemy(root, court, TennisDefine.CourtType.A, 0f);
            player.m_drag = Child(root, "TennisDrag").AddComponent<TennisDrag>();
            player.m_drag.gameSystem = system;
            TennisEnemy opponent = Enemy(root, court, TennisDefine.CourtType.B, 180f);
            opponent.m_myArea = Child<TennisMyArea>(opponent.gameObject, "MyArea");
            opponent.m_ballSpeed = Child<TennisBallSpeed>(opponent.gameObject, "BallSpeed");

            // The target on court B, on the "Water" layer its hit test looks at; each round a few hits.
            GameObject targetObject = Child(root, "TennisTarget");
            TennisTarget target = targetObject.AddComponent<TennisTarget>();
            target.target = Child(targetObject, "target", new Vector3(0f, 0f, 7f));
            target.target.layer = LayerMask.NameToLayer("Water");
            target.target.AddComponent<BoxCollider>().size = new Vector3(3f, 0.1f, 3f);
            target.meshFilter = target.target.AddComponent<MeshFilter>();
            target.meshRenderer = Painted(target.target.AddComponent<MeshRenderer>());
            target.targetCount = Child(targetObject, "targetCount");
            Painted(target.targetCount.AddComponent<MeshRenderer>());
            Fill(target, targetObject, 0);
            target.width = 3f;
            target.height = 3f;
            for (int i = 0; i < 6; i++)
            {
                TennisTarget.Round round = new TennisTarget.Round();
                round.size = new List<float> { 1f, 0.85f, 0.7f, 0.55f }.GetRange(0, 2 + i / 2);
                target.listRound.Add(round);
            }
            Elements(target, "texQuad", 4);
            Elements(target, "texCount", 4);

            SceneRoots.Activate(ui, root);
        }

        public static void RegisterPrefabs()
        {
            // The opponents (court B asks for 0 to 7): the clips in the order of TennisEnemy.Anim with
            // the events its serve and shots wait for, and the hand bone the ball is held by.
            for (int i = 0; i < 8; i++)
            {
                EngineLoop.RegisterPrefab("Character/Tennis/Prefab/Tennis_" + i, root =>
                {
                    Animation animation = root.AddComponent<Animation>();
                    Clips(animation, "Idle", "MoveR", "MoveL");
                    Clip(animation, "Serve", 1.5f, "OnServe", 0.5f, "OnShot", 0.9f);
                    Clip(animation, "ForeHand", 0.5f, "OnShot", 0.15f);
                    Clip(animation, "ForeHandFailed", 0.5f, "OnNext", 0.5f);
                    Clip(animation, "BackHand", 0.5f, "OnShot", 0.15f);
                    Clip(animation, "BackHandFailed", 0.5f, "OnNext", 0.5f);
                    Clips(animation, "Success", "Failure");
                    root.AddComponent<TennisCharEvent>();
                    Child(Child(root, "Bip001"), "Bip001 L Finger1", new Vector3(0.4f, 1.8f, 0.3f));
                });
            }
        }

        private static TennisCourtInformation.AreaInfomation CourtSide(GameObject root, float side)
        {
            TennisCourtInformation.AreaInfomation area = new TennisCourtInformation.AreaInfomation();
            area.move = Area(root, 8f, 16f * side, 0.5f * side);
            area.near = Area(root, 4f, 6f * side, 0.5f * side);
            area.far = Area(root, 4f, 12f * side, 6f * side);
            area.shot = Area(root, 3.5f, 11f * side, 3f * side);
            area.serve = Area(root, 4f, 6f * side, 0.5f * side);
            return area;
        }

        private static TennisArea Area(GameObject root, float halfWidth, float awayZ, float netZ)
        {
            TennisArea area = Child<TennisArea>(root, "Area");
            area.points = new[]
            {
                Child(area.gameObject, "p0", new Vector3(-halfWidth, 0f, awayZ)).transform,
                Child(area.gameObject, "p1", new Vector3(halfWidth, 0f, awayZ)).transform,
                Child(area.gameObject, "p2", new Vector3(-halfWidth, 0f, netZ)).transform,
                Child(area.gameObject, "p3", new Vector3(halfWidth, 0f, netZ)).transform,
            };
            return area;
        }

        // A side's player, facing the net from its baseline.
        private static TennisEnemy Enemy(GameObject root, TennisCourtInformation court, TennisDefine.CourtType type, float yaw)
        {
            GameObject go = Child(root, "Enemy" + type);
            go.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
            TennisEnemy enemy = go.AddComponent<TennisEnemy>();
            enemy.courtType = type;
            enemy.court = court;
            enemy.shadowObject = Child(go, "Shadow");
            enemy.ptcsShot = Child(go, "ptcsShot").AddComponent<ParticleSystem>();
            enemy.addChancePercent = new Vector2(5f, 15f);
            return enemy;
        }
    }
}
