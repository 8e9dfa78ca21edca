using UnityEngine;

/// <summary>
/// Scene marker on the player's court, the tennis sibling of TableBallSpeed. TennisEnemy only checks
/// that one is set (m_ballSpeed): with it, rally shots take TennisLevelManager's BallSpeed range
/// instead of the per-shot speed. Nothing reads any value from it, so it holds none.
/// </summary>
public class TennisBallSpeed : MonoBehaviour
{
}
