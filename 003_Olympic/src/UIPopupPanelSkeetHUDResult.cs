/*
 * Result panel for a skeet round. Settings must run before the panel comes in: it stores the
 * tournament, fills each card's photo, flag, score, rank, win icon and name, and plays the perfect
 * or point sound at once. OnIn then plays each card's win or lose clip, shows the rank-based
 * marker for winners, and registers Out as the completion event so the panel closes itself.
 */
using UnityEngine;
using System;


public class UIPopupPanelSkeetHUDResult : UIPopupPanel
{
    [Serializable]
    public class Player
    {
        public UITexture photo;
        public Animation animate;
        public UISprite flag;
        public UISprite win;
        public UILabel rank;
        public UILabel score;
        public UILabel name;
    }

    public AudioClip audioPoint;
    public AudioClip audioPerfect;

    public Player[] players;

    public GameObject[] gobjWins;

    private IngameRankingSystem.Tournament m_tournament;
    private string[] m_animNames;
    private string[] m_animWinNames;
    private bool m_isPerfect;

    private Action onUpdateEvent;

    private void Awake()
    {
        // Read by position: card clip 1 for a winner and 0 otherwise, with the marker clip chosen
        // by card slot.
        IngameUtility.FindAnimNames(players[0].animate, ref m_animNames);
        IngameUtility.FindAnimNames(gobjWins[0].GetComponent<Animation>(), ref m_animWinNames);

        IngameUtility.SetActive(gobjWins, false);
    }

    protected override void OnIn(bool isFirstCall)
    {
        for (int i = 0; i < players.Length; ++i)
        {
            players[i].animate.Play(m_animNames[IngameRnkingSystemUtility.IsWin(m_tournament, i) ? 1 : 0]);
  
            if (IngameRnkingSystemUtility.IsWin(m_tournament, i))
            {
                // For example, slot 3 at rank 2 activates gobjWins[1] and plays m_animWinNames[3].
                int index = IngameRnkingSystemUtility.GetRank(m_tournament, i) - 1;

                gobjWins[index].SetActive(true);
                Animation animate = gobjWins[index].GetComponent<Animation>();
                animate.Play(m_animWinNames[i]);
            }
        }

        // The panel closes itself when its animation completes.
        SetCompleteEvent(Out);
    }

    //=============================================================================================

    public void Settings(IngameRankingSystem.Tournament tournament, bool isPerfect)
    {
        m_tournament = tournament;
        m_isPerfect = isPerfect;

        for (int i = 0; i < players.Length; ++i)
        {
            players[i].photo.mainTexture = m_tournament.players[i].image;
            players[i].flag.spriteName = m_tournament.players[i].flag;

            players[i].score.text = IngameRnkingSystemUtility.GetScore(m_tournament, i).ToString();
            players[i].rank.text = IngameRnkingSystemUtility.GetRank(m_tournament, i).ToString();
            players[i].win.enabled = IngameRnkingSystemUtility.IsWin(m_tournament, i);
            players[i].name.text = m_tournament.players[i].name;
        }

        OnEventResult();
    }

    //=============================================================================================

    private void OnEventOut()
    {
    }

    private void OnEventResult()
    {
        // Plays during Settings, before the panel comes in.
        AudioManager.Instance.PlayAudioClip(m_isPerfect ? audioPerfect : audioPoint);
    }
}
