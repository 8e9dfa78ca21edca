// The start (not part of the game): the TableTennis scene (table-tennis) as Unity would load it, built whole as a blank
// placeholder (see SceneRoots and PrefabBuilder), and the prefabs this sport loads.
// The table lies along z with the net at z = 0 and its top at y = 1: the opponent's end at z > 0, the
// player's at z < 0, the camera behind the player's end. The ball flies from the opponent's start line
// (z = 1.2) to the player's end line (z = -1.2, x within the table's half width) and back.
using UnityEngine;
using static Olympic.Host.PrefabBuilder;

namespace Olympic.Host
{
    public static class TableTennisScene
    {
        public static void Build()
        {
            GameObject root = SceneRoots.Root("TableTennis", null);
            GameObject ui = SceneRoots.UIRoot();
            TableMaingame game = root.AddComponent<TableMaingame>();
            game.playTutorialNames = "PanelTutorial_TableTennis3D";
            TableCamera camera = Child<TableCamera>(root, "MainCamera");
            camera.transform.position = new Vector3(0f, 1.6f, -3.4f);
            camera.minTimeScale = 0.2f;
            camera.ratioRange = new Vector3(0.3f, 0.1f, 0.1f);
            camera.moveSpeed = new Vector3(3f, 3f, 3f);
            SceneRoots.Game(game, ui, Child<TableGameSystem>(root, "TableGameSystem"), camera, Child<TableUI>(root, "TableUI"));
            Elements(game, "audioVoxScore", 5);
            Child<TableLevelManager>(root, "TableLevelManager");

            // The player's paddle at its end, and the opponent behind the other end.
            game.tablePlayer.transform.position = new Vector3(0f, 1.2f, -1.5f);
            game.tablePlayer.rotationLeft = new Vector3(0f, 0f, 30f);
            game.tablePlayer.rotationRight = new Vector3(0f, 0f, -30f);
            Painted(game.tablePlayer.m_tableEquipment.gameObject.AddComponent<MeshRenderer>());
            TableTarget target = (TableTarget)PrefabBuilder.Build(Child(root, "TableTarget", new Vector3(0f, 0f, 1.8f)), typeof(TableTarget));
            target.addChancePercent = new Vector2(5f, 15f);

            // The ball: its model carries the collider the paddle's rays look for.
            GameObject ballObject = Child(root, "TableBall");
            TableBall ball = ballObject.AddComponent<TableBall>();
            ball.ballStartPosition = Child(root, "BallStart", new Vector3(0f, 1f, 1.2f)).transform;
            ball.ballEndPositionL = Child(root, "BallEndL", new Vector3(-0.6f, 1f, -1.2f)).transform;
            ball.ballEndPositionR = Child(root, "BallEndR", new Vector3(0.6f, 1f, -1.2f)).transform;
            Fill(ball, ballObject, 0);
            ball.ballObject.tag = "ball";
            ball.ballObject.AddComponent<SphereCollider>().radius = 0.1f;
            Elements(ball, "shotAudioClip", 2);
            Elements(ball, "bounceAudioClip", 2);
            Elements(ball, "wonAudioClip", 2);
            Elements(ball, "loseAudioClip", 2);

            SceneRoots.Activate(ui, root);
        }

        public static void RegisterPrefabs()
        {
            // The opponents (TableTarget asks for 0 to 7): the clips in the order of TableTarget.Animate,
            // the serve's toss and hit as its events, and the hand the ball is held in.
            for (int i = 0; i < 8; i++)
            {
                EngineLoop.RegisterPrefab("Character/Tabletennis/Prefab/Tabletennis_" + i, root =>
                {
                    Animation animation = root.AddComponent<Animation>();
                    Clips(animation, "Idle", "MoveR", "MoveL");
                    Clip(animation, "Serve", 1.2f, "OnServe", 0.5f, "OnShot", 0.8f);
                    Clips(animation, "Forehand", "ForehandFailed", "Backhand", "BackhandFailed", "Success", "Failure");
                    TableCharInfo info = root.AddComponent<TableCharInfo>();
                    info.animationChar = animation;
                    info.transformHand = Child(root, "Bip001 R Hand", new Vector3(0.3f, 0.2f, -0.4f)).transform;
                });
            }
        }
    }
}
