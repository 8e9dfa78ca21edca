/*
 * Passes initialization and score pop-ups on to the score widget, binding it to the basketball
 * game system instance.
 */
using UnityEngine;

public class BasketBallUI : Ingame2DUI 
{
    public BasketBallUIScore uiIngameScore;

    public override void Init()
    {
        uiIngameScore.Init(BasketBallGameSystem.Instance);
    }

    public void AddScore(Vector3 pos, float score, bool isCleanShot)
    {
        uiIngameScore.Play(pos, score, isCleanShot);
    }
}
