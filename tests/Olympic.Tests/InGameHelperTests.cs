// Sport rules that rest on the in-game helpers, through the sport's own classes: the basketball
// throw (J17) takes its force from DragHelper's released drag in BasketBallPicker.

using Olympic.Common;
using UnityEngine;
using Xunit;

public class InGameHelperTests
{
    [Fact]
    public void BasketballThrow_UpwardDrag_ThrowsWithForceFromDrag()
    {
        EngineLoop.Reset();
        GameData.Instance.CurrentGame = eSport.Basketball;

        try
        {
            BasketBallMainGame game = BuildBasketballGame();
            BasketBall ball = game.basketBallManager.GetComponentInChildren<BasketBall>(true);

            // Initialisation runs one frame after Awake; play is then started directly, as the HUD
            // banner would, and the manager hands out the first ball.
            EngineLoop.Run(2);
            game.PlayGame();
            EngineLoop.Frame();

            // Press in the lower half of the screen, drag up by 0.3 of its height, release.
            float x = Screen.width * 0.5f;
            Input.SetMouse(new Vector3(x, Screen.height * 0.2f, 0f), true);
            EngineLoop.Frame();
            Input.SetMouse(new Vector3(x, Screen.height * 0.5f, 0f), true);
            EngineLoop.Frame();
            Input.SetMouse(new Vector3(x, Screen.height * 0.5f, 0f), false);
            EngineLoop.Frame();

            Assert.True(game.basketBallPicker.IsThrew);
            Assert.True(ball.IsThrowing);

            // Drag (0, 0.3): force z = -330, y = 750 + 200 * 0.3 = 810, x = 0; AddForce gives
            // force * fixedDeltaTime / mass at once.
            Rigidbody body = ball.GetComponent<Rigidbody>();
            Vector3 expected = new Vector3(0f, 810f, -330f) * (Time.fixedDeltaTime / body.mass);
            Assert.Equal(expected.x, body.velocity.x, 3);
            Assert.Equal(expected.y, body.velocity.y, 3);
            Assert.Equal(expected.z, body.velocity.z, 3);
        }
        finally
        {
            EngineLoop.Reset();
        }
    }

    // The basketball scene's root with the parts the throw goes through; the root stays inactive
    // until wired, so every Awake sees its fields.
    private static BasketBallMainGame BuildBasketballGame()
    {
        GameObject root = new GameObject("BasketBallMainGame");
        root.SetActive(false);

        Camera gameCamera = AddChild<Camera>(root, "MainCamera");
        gameCamera.gameObject.tag = "MainCamera";
        BasketBallCamera basketBallCamera = gameCamera.gameObject.AddComponent<BasketBallCamera>();
        Camera uiCamera = AddChild<Camera>(root, "UiCamera2D");

        FeverSystem fever = root.AddComponent<FeverSystem>();
        fever.oneAddPoint = new float[] { 1f, 1f };
        fever.feverTerm = new float[] { 0f, 10f };
        fever.decreaseGaugeInSecond = new float[] { 0f, 1f };

        BasketBallGameSystem system = root.AddComponent<BasketBallGameSystem>();
        system.feverSystem = fever;

        BasketBallManager manager = AddChild<BasketBallManager>(root, "BasketBallManager");
        manager.basketBallCamera = basketBallCamera;

        GameObject ballObject = new GameObject("BasketBall");
        ballObject.transform.parent = manager.transform;
        ballObject.AddComponent<Rigidbody>();
        BasketBall ball = ballObject.AddComponent<BasketBall>();
        ball.parentTransform = manager.transform;
        ball.objectBall = new GameObject("Ball");
        ball.objectBall.transform.parent = ballObject.transform;

        BasketBallPicker picker = AddChild<BasketBallPicker>(root, "BasketBallPicker");
        picker.basketBallManager = manager;
        picker.gameCamera = gameCamera;
        picker.uiCamera = uiCamera;

        BasketBallHoopStand hoopStand = AddChild<BasketBallHoopStand>(root, "BasketBallHoopStand");
        hoopStand.moveObject = new GameObject("Move");
        hoopStand.moveObject.transform.parent = hoopStand.transform;
        hoopStand.ringObject = new GameObject("Ring");
        hoopStand.ringObject.transform.parent = hoopStand.moveObject.transform;

        BasketBallMainGame game = root.AddComponent<BasketBallMainGame>();
        game.gameSystem = system;
        game.gameCamera = basketBallCamera;
        game.basketBallManager = manager;
        game.basketBallPicker = picker;
        game.basketBallHoopStand = hoopStand;
        game.basketBallRoundManager = AddChild<BasketBallRoundManager>(root, "BasketBallRoundManager");
        game.basketBallCamera = basketBallCamera;
        game.basketBallBackground = AddChild<BasketBallBackground>(root, "BasketBallBackground");

        root.SetActive(true);
        return game;
    }

    // Parented before the component is added, so its Awake waits for the root.
    private static T AddChild<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }
}
