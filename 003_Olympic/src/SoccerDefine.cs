/*
 * Holds the match constants, enums and lookup tables, along with static helpers that clamp or
 * search those tables by round, ball count or state.
 */
using UnityEngine;

public class SoccerDefine
{
    public const float oneGameTime = 45.0F;
    public const float overtimeGameTime = 20.0F;
    public const float gameTimeVariation = 1.2F;
    public const float ballDelayTime = 1.5F;
    public const float ballDelayTimeMaxFever = 1.0F;
    public const int hurdleBoxMaxCount = 25;
    public const int coinPlayMaxCount = 2;
    public const float nextRoundDelayTime = 1.2F;
    public const string NoGoal = "NoGoal";

    public enum Direction
    {
        Center,
        Right,
        Left,
        Count,
    }

    public enum GoalType
    {
        None = -1,
        Target1 = 0,
        Target2 = 1,
        Target3 = 2,
        Default = 3,
        NoGoalCollision = 4,
        NoGoalNoCollision = 5,
        NoGoalGoalKeeper = 6,
        MaxNum = 7,
    }

    public enum HurdleType
    {
        Balloon = 0,
        Coin = 1,
        Count = 2,
    }

    public enum RoundState
    {
        None = -1,
        FirstHalf = 0,   //전반
        SecondHalf = 1,  //후반
        OverTime = 2,    //연장
        Count = 3,
    }

    private static readonly int[] defenderLevel = { 2, 4, 6, 8, 10, 12 };
    private static readonly float[] otherRoundGoal = { 0.75F, 0.6F, 0.45F, 0.3F };
    //                                           ( seft,contact )
    private static readonly float[,] goalkeeperAI = {  
                                                    { 0.4F,0.6F },
                                                    { 0.2F,0.8F },
                                                    { 0.0F,1.0F },
                                                    { 0.0F,0.8F },
                                                    { 0.0F,0.6F },
                                                    { 0.0F,0.4F },
                                                    { 0.0F,0.2F },

                                                };

    private static int _score = 100;

    /// <summary>
    /// Returns the highest index whose threshold is strictly below the ball count. For example, 5
    /// balls passes 2 and 4 and gives 1, 2 balls gives 0, and 13 or more gives 5.
    /// </summary>
    public static int GetDefenderLevel(int _ballCount)
    {
        int level = 0;
        for (int i = 0; i < defenderLevel.Length; i++)
        {
            if (defenderLevel[i] < _ballCount)
            {
                level = i;
            }
        }

        return level;
    }

    /// <summary>
    /// Rounds past the last entry reuse it, so round 3 and every later round get 0.3.
    /// </summary>
    public static float GetOtherRoundGoal(int _roundCount)
    {
        _roundCount = Mathf.Min(_roundCount, otherRoundGoal.Length - 1);
        return otherRoundGoal[_roundCount];
    }

    /// <summary>
    /// Both indices are capped at the table's last row and column; for example, round 10 with state
    /// 1 reads row 6 and gives 0.2.
    /// </summary>
    public static float GetGoalKeeperAI(int _round, int _state)
    {
        // _state = (Self, Contract);
        _round = Mathf.Min(_round, goalkeeperAI.GetLength(0) - 1);
        _state = Mathf.Min(_state, goalkeeperAI.GetLength(1) - 1);
        return goalkeeperAI[_round, _state];
    }

    public static int Score
    {
        get { return _score; }
    }

    private static readonly int _feverScore = 500;

    public static int FeverScore
    {
        get { return _feverScore; }
    }
}
