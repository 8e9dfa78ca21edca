/*
 * In-match HUD for a head-to-head tournament game, showing both players, scores (tennis as point
 * names), a countdown and the fever gauge through its base class. ScoreToName picks a scoring
 * reaction clip from names cached in OnAwake according to who scored and the margin. Each Play
 * message method starts a coroutine that shows a message object, waits on its first clip or a
 * delay, runs the caller's callback and hides the object again. Settings fills the slots first;
 * PlayScore and PlayTime update them during play.
 */
using System;
using System.Collections;
using UnityEngine;
using Olympic.Common;

public class UIPopupPanelHUDTournament : UIPopupPanelIngameBase
{

    [System.Serializable]
    public class Player
    {
        public UITexture texImage;
        public UISprite spriteFlag;
        public UILabel labelName;
        public UILabel labelScore;
    }


    public GameObject msgFirstHalf;
    public GameObject msgSecondHalf;
    public GameObject msgOverTime;
    public GameObject msgGoal;
    public GameObject msgMiss;
    public GameObject msgDeuce;
    public GameObject msgMatchPoint;
    public GameObject msgQuarter;
    public UILabel labelQuarter;
    public GameObject objQuarterFinal;
    public GameObject msgTime;
    public UILabel labelTime;
    public GameObject msgHurryUp;
    public Player[] players;
    string[] m_names;

    /// <summary>
    /// Tennis scores are indices 0 to 5 into this table, so a score outside that range throws
    /// IndexOutOfRangeException.
    /// </summary>
    string[] m_scoreTennis = new string[6] { "0", "15", "30", "40", "AD", "Win" };

    protected override void OnAwake()
    {
        IngameUtility.FindAnimNames(animationObject, ref m_names);
    }

    protected override void OnInit()
    {

    }

	protected override void OnUpdateUI ()
	{
        UpdateFever();		
	}

    /// <summary>
    /// winner 0 selects clips 1 to 6 and winner 1 clips 7 to 12, based on the margin; any other
    /// winner value returns an empty name, which PlayScore skips.
    /// </summary>
    private string ScoreToName(int winner, int scoreMe, int scoreYou)
    {
        int diff = Mathf.Abs(scoreMe - scoreYou);
        int sign = IngameUtility.Sign(scoreMe - scoreYou);

        string name = string.Empty;

        if (winner == 0)
        {
            if (sign >= 0)
            {
                // When the scorer is level or ahead, the margin is clamped to 0..3; for example me
                // 5, opponent 2 gives diff 3, sign 1, so m_names[6].
                name = m_names[3 + Mathf.Clamp(diff, 0, 3)];
            }
            else
            {
                // When the scorer still trails, diff is at least 1, so diff 1 gives index 2 and
                // larger gaps give 1; for example me 1, opponent 3 gives m_names[1].
                name = m_names[2 - Mathf.Clamp(diff - 1, 0, 1)];
            }
        }
        else if (winner == 1)
        {
            if (sign <= 0)
            {
                name = m_names[9 + Mathf.Clamp(diff, 0, 3)];
            }
            else
            {
                name = m_names[8 - Mathf.Clamp(diff - 1, 0, 1)];
            }
        }

        return name;
    }

    /// <summary>
    /// Clamps to -1..2 and shifts by 2, giving 1..4; for example -5 gives 1, 0 gives 2 and 7 gives
    /// 4.
    /// </summary>
    private int AnimationClass(int value)
    {
        value = Mathf.Clamp(value, -1, 2);
        value += 2;
        return value;
    }

    public void Settings(eSport sport, IngameRankingSystem.Tournament tournament, int scoreMe, int scoreYou)
    {
        for (int i = 0; i < players.Length; ++i)
        {
            players[i].texImage.mainTexture = tournament.players[i].image;
            players[i].spriteFlag.spriteName = tournament.players[i].flag;
            players[i].labelName.text = tournament.players[i].name;

            if (sport == eSport.Tennis)
            {
                // Slot 0 is the local player and shows scoreMe; every other slot shows scoreYou.
                players[i].labelScore.text = m_scoreTennis[(i == 0 ? scoreMe : scoreYou)];
            }
            else
            {
                players[i].labelScore.text = Convert.ToString(i == 0 ? scoreMe : scoreYou);
            }
        }

        // The countdown is shown only for basketball and football.
        msgTime.SetActive(sport == eSport.Basketball || sport == eSport.Football);
    }

    public void PlayScore(eSport sport, int winner, int scoreMe, int scoreYou)
    {
        string name = ScoreToName(winner, scoreMe, scoreYou);
        if (string.IsNullOrEmpty(name) == false)
        {
            // Stop before Play restarts the reaction even if the same clip is already running.
            animationObject.Stop();
            animationObject.Play(name);
        }

        if (sport == eSport.Tennis)
        {
            players[0].labelScore.text = m_scoreTennis[scoreMe];
            players[1].labelScore.text = m_scoreTennis[scoreYou];
        }
        else
        {
            players[0].labelScore.text = scoreMe.ToString();
            players[1].labelScore.text = scoreYou.ToString();
        }
    }

    public void PlayTime(float _time)
    {
        // Rounds up, so 2.1 seconds shows as 3 and the label reaches 0 only at exactly zero.
        labelTime.text = Mathf.CeilToInt(_time).ToString();
    }

    public void PlayFirstHalf(System.Action onAction, float delay = 1.5f)
    {
        StartCoroutine(CoMsgObject(msgFirstHalf, onAction, delay));
    }
    public void PlaySecondHalf(System.Action onAction, float delay = 1.5f)
    {
        StartCoroutine(CoMsgObject(msgSecondHalf, onAction, delay));
    }
    public void PlayOverTime(System.Action onAction, float delay = 1.5f)
    {
        StartCoroutine(CoMsgObject(msgOverTime, onAction, delay));
    }
    public void PlayGoal(System.Action onAction, float delay = 1.5f)
    {
        StartCoroutine(CoMsgObject(msgGoal, onAction, delay));
    }
    public void PlayMiss(System.Action onAction, float delay = 1.5f)
    {
        StartCoroutine(CoMsgObject(msgMiss, onAction, delay));
    }
    public void PlayDeuce(System.Action onAction, float delay = 1.5f)
    {
        StartCoroutine(CoMsgObject(msgDeuce, onAction, delay));
    }
    public void PlayMatchPoint(System.Action onAction, float delay = 1.5f)
    {
        StartCoroutine(CoMsgObject(msgMatchPoint, onAction, delay));
    }
    public void PlayQuarter(System.Action onAction, int quarterCount, bool isFinal, float delay = 1.5f)
    {
        // The quarter number is passed as an argument to the localized term; isFinal toggles the
        // final marker.
        labelQuarter.text = I2.Loc.LocalizationManager.GetTermTranslationArgs("HUDTournament_Quarter", quarterCount);
        objQuarterFinal.SetActive(isFinal);
        StartCoroutine(CoMsgObject(msgQuarter, onAction, delay));
    }

    public void PlayHurryUp(float delay = 5.0f)
    {
        StartCoroutine(CoWaitForTime(msgHurryUp, delay));
    }

    public bool IsPlayHurryUp()
    {
        Animation animation = msgHurryUp.GetComponent<Animation>();
        return animation != null && animation.isPlaying;
    }

    /// <summary>
    /// A non-zero delay always wins over the clip length; with zero delay it waits for the first
    /// clip; with neither, it hides the object at once. The Animation is restarted each call.
    /// </summary>
    private IEnumerator CoWaitForTime(GameObject go, float delay)
    {
        if (go.activeSelf == false)
            go.SetActive(true);

        AnimationClip clip = null;
        Animation animation = go.GetComponent<Animation>();
        if (null != animation)
        {
            clip = IngameUtility.GetClip(animation, 0);
            animation.Stop();
            animation.Play();
            yield return null;
        }

        if (delay != 0.0f)
        {
            yield return new WaitForSeconds(delay);
        }
        else if (null != clip)
        {
            yield return IngameUtility.WaitForAnimation(animation, clip.name);
        }

        go.SetActive(false);
    }

    /// <summary>
    /// The reverse priority of CoWaitForTime: the first clip's length is used when present, and
    /// delay applies only without an Animation or clip. The callback runs before the object is
    /// hidden.
    /// </summary>
    private IEnumerator CoMsgObject(GameObject go, System.Action onAction, float delay)
    {
        if(go.activeSelf == false)
            go.SetActive(true);

        AnimationClip clip = null;
        Animation animation = go.GetComponent<Animation>();
        if (null != animation)
        {
            clip = IngameUtility.GetClip(animation, 0);
        }

        if (null != animation && null != clip)
        {
            yield return IngameUtility.WaitForAnimation(animation, clip.name);
        }
        else
        {
            yield return new WaitForSeconds(delay);
        }

        if (onAction != null)
            onAction();

        go.SetActive(false);
    }
}
