/*
 * In-match skeet HUD. OnAwake caches clip-name lists and hides every layout. Settings chooses the
 * four-player layout for the semi-final or the two-player layout otherwise, and fills in the
 * station, bullets, players, scores and standing animations. SettingsScore refreshes scores and
 * plays a transition clip when a player's win state changes. The message methods show an object
 * until its first clip ends or a delay passes, then run a callback and hide it.
 */
using UnityEngine;
using System;
using System.Collections;


public class UIPopupPanelSkeetHUD : UIPopupPanelIngameBase
{
    [Serializable]
    public class Player
    {
        public UITexture photo;
        public Animation animate;
        public UISprite flag;
        public UILabel name;
        public UILabel score;
        public bool isWin;
    }

    public UILabel labelStation;
    public UILabel labelBullet;
    public UILabel labelMultiShot;
    public UILabel labelSupplyBullet;
    public Animation animBulletEmpty;

    public GameObject msgNoBullet;
    public GameObject msgStation;
    public GameObject msgPerfect;
    public GameObject msgMultiShot;
    public GameObject msgFinal;

    public Player[] players4P;
    public Player[] players2P;

    public GameObject[] gobj4P;
    public GameObject[] gobj2P;
    public GameObject[] gobjWin;

    private string[] m_animNames;
    private string[] m_animNames4pMe;
    private string[] m_animNames4pOp;
    private string[] m_animNames2P;
    private string[] m_animNamesWin;
    private bool m_is4P;

    public System.Action onCompleteEvent;

    //=============================================================================================

    protected override void OnAwake()
    {
        // Clip order on each Animation matters because the lists are read by position:
        // m_animNames[0] in Settings and [1] in PlayBulletEmpty. The 4P lists use [0]/[1] by win
        // state and [2]/[3] when it changes, and the 2P list uses indices 1 to 12 from
        // ScoreToName.
        IngameUtility.FindAnimNames(animBulletEmpty, ref m_animNames);
        // Slot 0 uses its own list; every other slot shares the list read from slot 1.
        IngameUtility.FindAnimNames(players4P[0].animate, ref m_animNames4pMe);
        IngameUtility.FindAnimNames(players4P[1].animate, ref m_animNames4pOp);
        IngameUtility.FindAnimNames(players2P[0].animate, ref m_animNames2P);
        IngameUtility.FindAnimNames(gobjWin[0].GetComponent<Animation>(), ref m_animNamesWin);

        // Every layout starts hidden, and Settings shows only the one it needs.
        IngameUtility.SetActive(gobj2P, false);
        IngameUtility.SetActive(gobj4P, false);
        IngameUtility.SetActive(gobjWin, false);
    }

    protected override void OnIn(bool isFirstCall)
    {
        // onCompleteEvent is read here, so it must be assigned before the panel comes in.
        SetCompleteEvent(onCompleteEvent);
    }

    protected override void OnUpdateUI()
    {
        UpdateFever();
    }

    //=============================================================================================

    public void Settings(IngameRankingSystem.Tournament tournament, CommonDefine.TournamentType type, int station, int supplyBullet, bool isFinal, bool isShootoff)
    {
        // Only the semi-final uses the four-player layout; every other tournament type uses two
        // players.
        m_is4P = (CommonDefine.TournamentType.SemiFinal == type);
        // The final banner appears only in a final that is not a shoot-off.
        msgFinal.SetActive(isFinal && !isShootoff);

        if (isShootoff)
        {
            labelStation.text = I2.Loc.LocalizationManager.GetTermTranslation("HUDArchery_ShootOff");
        }
        else
        {
            labelStation.text = I2.Loc.LocalizationManager.GetTermTranslationArgs("HUDSkeet_Station", station);
        }

        labelSupplyBullet.text = Convert.ToString(supplyBullet);
        // Shows "--" until SettingsBullet supplies a count.
        labelBullet.text = "--";

        if (m_is4P)
        {
            IngameUtility.SetActive(gobj4P, true);

            for (int i = 0; i < players4P.Length; ++i)
            {
                players4P[i].photo.mainTexture = tournament.players[i].image;
                players4P[i].flag.spriteName = tournament.players[i].flag;
                players4P[i].name.text = tournament.players[i].name;
                players4P[i].score.text = IngameRnkingSystemUtility.GetScore(tournament, i).ToString();
                players4P[i].isWin = IngameRnkingSystemUtility.IsWin(tournament, i);

                // Ranks 1 and 2 show win marker gobjWin[rank-1], and the clip on it is chosen by
                // slot: slot 2 at rank 1 activates gobjWin[0] and plays m_animNamesWin[2].
                if (0 < IngameRnkingSystemUtility.GetRank(tournament, i) &&
                    IngameRnkingSystemUtility.GetRank(tournament, i) < 3)
                {
                    int index = IngameRnkingSystemUtility.GetRank(tournament, i) - 1;

                    gobjWin[index].SetActive(true);
                    Animation animate = gobjWin[index].GetComponent<Animation>();
                    animate.Play(m_animNamesWin[i]);

                    if (i == 0)
                    {
                        players4P[i].animate.Play(m_animNames4pMe[1]);
                    }
                    else
                    {
                        players4P[i].animate.Play(m_animNames4pOp[1]);
                    }
                }
                else
                {
                    if (i == 0)
                    {
                        players4P[i].animate.Play(m_animNames4pMe[0]);
                    }
                    else
                    {
                        players4P[i].animate.Play(m_animNames4pOp[0]);
                    }
                }
            }
        }
        else
        {
            IngameUtility.SetActive(gobj2P, true);

            for (int i = 0; i < players2P.Length; ++i)
            {
                players2P[i].photo.mainTexture = tournament.players[i].image;
                players2P[i].flag.spriteName = tournament.players[i].flag;
                players2P[i].name.text = tournament.players[i].name;
                players2P[i].score.text = IngameRnkingSystemUtility.GetScore(tournament, i).ToString();
            }

            // Slot 1 counts as the winner whenever slot 0 is not winning.
            int winner = IngameRnkingSystemUtility.IsWin(tournament, 0) ? 0 : 1;
            
            string animationName = ScoreToName(winner, IngameRnkingSystemUtility.GetScore(tournament, 0), IngameRnkingSystemUtility.GetScore(tournament, 1));
            if (!string.IsNullOrEmpty(animationName))
            {
                // The score bar clip plays only on slot 0's Animation.
                players2P[0].animate.Stop();
                players2P[0].animate.Play(animationName); // score bar 
            }
        }

        // Every setup restarts the bullet-empty Animation on clip 0.
        animBulletEmpty.Stop();
        animBulletEmpty.Play(m_animNames[0]);
    }

    public void SettingsScore(IngameRankingSystem.Tournament tournament)
    {
        if (m_is4P)
        {
            for (int i = 0; i < players4P.Length; ++i)
            {
                players4P[i].score.text = IngameRnkingSystemUtility.GetScore(tournament, i).ToString();
                // Compares the stored win flag with the new one: no change replays steady clip [0]
                // or [1], while a change plays transition clip [2] on losing or [3] on winning.
                bool valueOld = players4P[i].isWin;
                players4P[i].isWin = IngameRnkingSystemUtility.IsWin(tournament, i);

                bool isSame = (valueOld == IngameRnkingSystemUtility.IsWin(tournament, i));

                if (isSame)
                {
                    if (i == 0)
                    {
                        players4P[i].animate.Play(m_animNames4pMe[IngameRnkingSystemUtility.IsWin(tournament, i) ? 1 : 0]);
                    }
                    else
                    {
                        players4P[i].animate.Play(m_animNames4pOp[IngameRnkingSystemUtility.IsWin(tournament, i) ? 1 : 0]);
                    }
                }
                else
                {
                    if (i == 0)
                    {
                        players4P[i].animate.Play(m_animNames4pMe[IngameRnkingSystemUtility.IsWin(tournament, i) ? 3 : 2]);
                    }
                    else
                    {
                        players4P[i].animate.Play(m_animNames4pOp[IngameRnkingSystemUtility.IsWin(tournament, i) ? 3 : 2]);
                    }
                }
                
                // Win markers are only switched on here, chosen by rank - 1 with the clip picked
                // by slot.
                if (IngameRnkingSystemUtility.IsWin(tournament, i))
                {
                    int index = IngameRnkingSystemUtility.GetRank(tournament, i) - 1;

                    gobjWin[index].SetActive(true);
                    Animation animate = gobjWin[index].GetComponent<Animation>();
                    animate.Play(m_animNamesWin[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < players2P.Length; ++i)
            {
                players2P[i].score.text = IngameRnkingSystemUtility.GetScore(tournament, i).ToString();
            }

            int winner = IngameRnkingSystemUtility.IsWin(tournament, 0) ? 0 : 1;
           
            string animationName = ScoreToName(winner, IngameRnkingSystemUtility.GetScore(tournament, 0), IngameRnkingSystemUtility.GetScore(tournament, 1));
            if (!string.IsNullOrEmpty(animationName))
            {
                players2P[0].animate.Stop();
                players2P[0].animate.Play(animationName);
            }
        }
    }

    /// <summary>
    /// Picks the 2P score-bar clip from the margin. When winner is 0 and slot 0 leads or is level,
    /// the index is 3 + min(diff,3), so 5–3 gives 5. When slot 0 trails, a deficit of 1 gives 2 and
    /// 2 or more gives 1. Winner 1 mirrors this with 9 to 12 or 8/7. Any other winner returns an
    /// empty name, which callers skip.
    /// </summary>
    private string ScoreToName(int winner, int scoreMe, int scoreYou)
    {
        int diff = Mathf.Abs(scoreMe - scoreYou);
        int sign = IngameUtility.Sign(scoreMe - scoreYou);
        string animationName = string.Empty;

        if(winner == 0)
        {
            if(0 <= sign)
            {
                animationName = m_animNames2P[3 + Mathf.Clamp(diff, 0, 3)];
            }
            else
            {
                animationName = m_animNames2P[2 - Mathf.Clamp(diff - 1, 0, 1)];
            }
        }
        else if(winner == 1)
        {
            if(sign <= 0)
            {
                animationName = m_animNames2P[9 + Mathf.Clamp(diff, 0, 3)];
            }
            else
            {
                animationName = m_animNames2P[8 - Mathf.Clamp(diff - 1, 0, 1)];
            }
        }

        return animationName;
    }

    public void SettingsBullet(int bulletCount)
    {
        labelBullet.text = bulletCount.ToString();
    }

    public void PlayBulletEmpty()
    {
        // While the empty clip plays, repeated triggers neither restart it nor stack no-bullet
        // messages.
        if (!animBulletEmpty.IsPlaying(m_animNames[1]))
        {
            animBulletEmpty.Play(m_animNames[1]);
            PlayNoBullet(null);
        }
    }

    public void PlayNoBullet(Action onAction, float delay = 1.5f)
    {
        StartCoroutine(CoMsgObject(msgNoBullet, onAction, delay));
    }

    public void PlayStation(Action onAction, float delay = 1.5f)
    {
        StartCoroutine(CoMsgObject(msgStation, onAction, delay));
    }

    public void PlayPerfect(Action onAction, float delay = 1.5f)
    {
        StartCoroutine(CoMsgObject(msgPerfect, onAction, delay));
    }

    public void PlayMultiShot(int number)
    {
        // For example, 3 shows "x3".
        labelMultiShot.text = string.Format("x{0}", number);
        StartCoroutine(CoMsgObject(msgMultiShot, null, 1.5f));
    }

    /// <summary>
    /// Waits for the object's first animation clip to finish. The delay is used only when the
    /// object has no Animation or no clip.
    /// </summary>
    private IEnumerator CoMsgObject(GameObject go, Action onAction, float delay)
    {
        if (!go.activeSelf)
        {
            go.SetActive(true);
        }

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

        // The callback runs before the object is hidden.
        if (null != onAction)
            onAction();

        go.SetActive(false);
    }
}
