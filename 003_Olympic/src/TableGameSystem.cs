/*
 * Keeps the table tennis score for two sides, indexed 0 and 1, and each time PlayPoint adds a
 * point it updates the match point, deuce, finish and winner flags. ResetPoint clears all of these
 * between matches. Round counts rallies and decides which side serves. The ambient clip started in
 * OnInit is stopped by AMBOff or when the object is destroyed.
 */
using UnityEngine;

public class TableGameSystem : GameSystemBase
{
    //_ BGM
    public AudioClip ambAudioClip = null;

    //_ Game Score
    public int finishScore = 5;

    public static TableGameSystem Instance
    {
        get { return m_instance as TableGameSystem; }
    }

    public int[] Score { get; private set; }
    public bool[] Winner { get; private set; }

    //_ Game Round
    public int Round { get; set; }

    public bool IsDeuce { get; private set; }
    public bool IsMatchPoint { get; private set; }
    public bool IsFinishGame { get; private set; }

    protected override void OnInit()
    {
        Score = new int[2];
        Winner = new bool[2];

        //__ AMB
        AudioManager.Instance.PlayAudioClip(ambAudioClip, true, true);
    }

    private void OnDestroy()
    {
        AMBOff();
    }

    protected override void OnComboScoreBonus()
    {
    }

    protected override int OnCalcLastBonus()
    {
        return 0;
    }

    //_ AMBサウンドオフ
    public void AMBOff()
    {
        if (AudioManager.Instance.IsPlaying(ambAudioClip))
        {
            AudioManager.Instance.StopAudioClip(ambAudioClip);
        }
    }

    //_ ラウンドリセット
    public void ResetPoint()
    {
        Winner[0] = Winner[1] = false;
        Score[0] = Score[1] = 0;
        IsDeuce = false;
        IsMatchPoint = false;
        IsFinishGame = false;
    }

    //_ 得点関数
    public void PlayPoint(int type)
    {
        IsMatchPoint = false;
        Score[type]++;

        // Outside deuce, reaching finishScore ends the game: with finishScore 5, a score of 5-3
        // finishes with side 0 winning, 4-2 or 4-3 is match point, and 4-4 sets IsDeuce and clears
        // match point. IsDeuce stays set until ResetPoint, and from then on a two-point lead is
        // needed: 5-4 is match point, 5-5 is not, and 6-4 finishes.
        if (IsDeuce)
        {
            var gap = Mathf.Abs(Score[0] - Score[1]);
            IsFinishGame = (2 <= gap);
            IsMatchPoint = (gap != 0);

            if (IsFinishGame)
            {
                Winner[0] = Score[0] > Score[1];
                Winner[1] = Score[0] < Score[1];
            }
        }
        else
        {
            var isFinishGame = Score[0] >= finishScore || Score[1] >= finishScore;
            if (isFinishGame)
            {
                IsFinishGame = true;
                Winner[0] = Score[0] > Score[1];
                Winner[1] = Score[0] < Score[1];
            }
            else
            {
                IsMatchPoint = Score[0] >= finishScore - 1 || Score[1] >= finishScore - 1;
                if (IsMatchPoint)
                {
                    IsDeuce = (Score[0] == Score[1]);
                    if (IsDeuce)
                    {
                        IsMatchPoint = false;
                    }
                }
            }
        }
    }

    //_ サーブ権かどうか
    public int WhoseServe()
    {
        // Serve changes every two rounds, starting with side 1: Round 1 and 2 give 1, Round 3 and
        // 4 give 0, and Round 5 gives 1 again. Round 0 is treated like Round 1.
        var round = Mathf.Max(Round - 1, 0);
        if ((round / 2) % 2 == 0)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    //_ ミス
    public void Miss()
    {
        StopCombo();
        SetMiss();
    }
}
