// Sport rules that rest on the in-game helpers, through the sport's own classes: the basketball
// throw (J17) takes its force from DragHelper's released drag in BasketBallPicker.

using UnityEngine;
using Xunit;

public class InGameHelperTests
{
    [Fact]
    public void BasketballThrow_UpwardDrag_ThrowsWithForceFromDrag()
    {
        EngineLoop.Reset();
        try
        {
            BasketBallMainGame game = SportsTests.BuildBasketball();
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
}
