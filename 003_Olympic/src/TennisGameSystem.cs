/*
 * Tennis game system, exposed as a singleton, that plays the ambience loop and keeps the two-side
 * game score. PlayPoint appends each point's winner to a history and replays the whole history
 * from Love-Love, so the score is always rebuilt from that list. IsLegal turns false when a point
 * is scored after the game is over or from an unexpected score.
 */
using System.Collections.Generic;
using UnityEngine;

public class TennisGameSystem : GameSystemBase
{
    public AudioClip ambAudioClip;

    private List<TennisDefine.CourtType> m_points = new List<TennisDefine.CourtType>();

    public static new TennisGameSystem Instance
    {
        get { return (TennisGameSystem)m_instance; }
    }

    public int Round
    {
        get;
        set;
    }

    public TennisDefine.Point[] Score
    {
        get;
        private set;
    }

    public bool IsLegal
    {
        get;
        private set;
    }

    public bool IsFinishGame
    {
        get { return (IsLegal && IsGameOver); }
    }

    public bool IsGameOver
    {
        // The game is over once either side reaches Win.
        get { return (Score[0] == TennisDefine.Point.Win) || (Score[1] == TennisDefine.Point.Win); }
    }

    protected override void OnInit()
    {
        AudioManager.Instance.PlayAudioClip(ambAudioClip, true, true);

        Score = new TennisDefine.Point[2];
        ResetPoint();
    }

    private void OnDestroy()
    {
        AMBOff();
    }

    protected override void OnComboScoreBonus()
    {
        return;
    }

    protected override int OnCalcLastBonus()
    {
        return 0;
    }

    public void AMBOff()
    {
        if (AudioManager.Instance.IsPlaying(ambAudioClip))
        {
            AudioManager.Instance.StopAudioClip(ambAudioClip);
        }
    }

    public void ResetPoint()
    {
        m_points.Clear();

        Score[0] = Score[1] = TennisDefine.Point.Love;

        IsLegal = true;
    }

    /// <summary>
    /// Returns true when the finishing point has been legally recorded. For example, four straight
    /// points for one side go Fifteen, Thirty, Forty, Win.
    /// </summary>
    public bool PlayPoint(TennisDefine.CourtType courtType)
    {
        Score[0] = Score[1] = TennisDefine.Point.Love;

        IsLegal = true;

        m_points.Add(courtType);
        for (int i = 0; i < m_points.Count; ++i)
        {
            // The court value is cast to an int index into the two-entry Score, so it must be 0 or
            // 1.
            WinPoint((int)m_points[i]);
        }

        return (IsLegal && IsGameOver);
    }

    private void WinPoint(int player)
    {
        if (IsGameOver)
        {
            IsLegal = false;
        }

        switch (Score[player])
        {
            case TennisDefine.Point.Love:
            case TennisDefine.Point.Fifteen:
            case TennisDefine.Point.Thirty:
                // Steps to the next Point value.
                Score[player]++;
                break;

            case TennisDefine.Point.Forty:
                switch (Score[1 - player])
                {
                    case TennisDefine.Point.Love:
                    case TennisDefine.Point.Fifteen:
                    case TennisDefine.Point.Thirty:
                        Score[player] = TennisDefine.Point.Win;
                        break;

                    case TennisDefine.Point.Forty:
                        Score[player] = TennisDefine.Point.Advantage;
                        break;

                    // At deuce with advantage, the opponent's advantage drops back to Forty and
                    // the winner stays at Forty.
                    case TennisDefine.Point.Advantage:
                        Score[1 - player] = TennisDefine.Point.Forty;
                        break;

                    default:
                        IsLegal = false;
                        break;
                }
                break;

            case TennisDefine.Point.Advantage:
                Score[player] = TennisDefine.Point.Win;
                break;

            default:
                IsLegal = false;
                break;
        }
    }
}
