/*
 * Result popup for a two-player point or match. Settings fills both players' identities and resets
 * the markers, and SetBeforeScore shows the previous score. SetAfterScore stores the new result in
 * m_saveData and picks inAnimationName from the sport, the winner and the margin. OnEventResult
 * plays the point or perfect sound, applies the stored result through UpdateInformation and raises
 * onUpdateEvent; SetAfterScore calls it immediately only for football and basketball. OnIn
 * registers Out through SetCompleteEvent.
 */
using System;
using UnityEngine;
using Olympic.Common;

public class UIPopupPanelHUDTournamentResult : UIPopupPanel
{
    [System.Serializable]
    public class Player
    {
        public GameObject gameObject;
        public UITexture texUser;
        public UISprite spriteMe;
        public UISprite spriteFlag;
        public UISprite spriteGame;
        public UISprite spriteScoreGame;
        public UILabel labelPerfect;
        public UILabel labelName;
        public UILabel labelScore;
    }

    /// <summary>
    /// Arrays use index 0 for the local player and 1 for the opponent.
    /// </summary>
    public class SaveData
    {
        public eSport sport;
        public bool[] isPerfect = new bool[2];
        public int[] score = new int[2];
        public bool isFinished;
        /// <summary>
        /// Holds a slot index, not a flag.
        /// </summary>
        public int isWinner;
    }

    public AudioClip audioPoint;
    public AudioClip audioPerfect;

    public Player[] players;
    public Action onUpdateEvent;

    SaveData m_saveData = new SaveData();
    string[] m_names;

    string[] m_scoreTennis = new string[6] { "0", "15", "30", "40", "AD", "Win" };

    private void Awake()
    {
        IngameUtility.FindAnimNames(animationObject, ref m_names);
    }

    protected override void OnIn(bool isFirstCall)
    {
        SetCompleteEvent(Out);
    }

    public void Settings(IngameRankingSystem.Tournament tournament)
    {
        for (int i = 0; i < players.Length; ++i)
        {
            players[i].texUser.mainTexture = tournament.players[i].image;
            players[i].spriteFlag.spriteName = tournament.players[i].flag;
            players[i].labelPerfect.gameObject.SetActive(false);
            players[i].labelName.text = tournament.players[i].name;
            players[i].spriteScoreGame.enabled = false;
            players[i].spriteGame.enabled = false;
        }
        // Default in-animation, which SetAfterScore overwrites for every case except a football or
        // basketball draw.
        inAnimationName = m_names[0];
    }

    public void SetBeforeScore(eSport sport, int scoreMe, int scoreYou)
    {
        for (int i = 0; i < players.Length; ++i)
        {
            if (sport == eSport.Tennis)
            {
                players[i].labelScore.text = m_scoreTennis[(i == 0 ? scoreMe : scoreYou)];
            }
            else
            {
                players[i].labelScore.text = Convert.ToString(i == 0 ? scoreMe : scoreYou);
            }
        }
    }

    public void SetAfterScore(eSport sport, int winner, int scoreMe, bool isPerfectMe, int scoreYou, bool isPerfectYou, bool isFinished)
    {
        int diff = Mathf.Abs(scoreMe - scoreYou);
        int sign = IngameUtility.Sign(scoreMe - scoreYou);

        m_saveData.sport = sport;
        m_saveData.score[0] = scoreMe;
        m_saveData.score[1] = scoreYou;
        m_saveData.isPerfect[0] = isPerfectMe;
        m_saveData.isPerfect[1] = isPerfectYou;
        m_saveData.isFinished = isFinished;
        // Only a positive lead gives slot 0; a tie counts as slot 1.
        m_saveData.isWinner = sign > 0 ? 0 : 1;

        if (sport == eSport.Football || sport == eSport.Basketball)
        {
            OnEventResult();

            if (sign > 0)
            {
                // Football and basketball: leading picks clip 1 (margin 1) or 2 (margin 2 or
                // more), trailing picks 3 or 4; for example 3 to 1 gives m_names[2]. A draw keeps
                // the previous name.
                inAnimationName = m_names[0 + Mathf.Clamp(diff, 1, 2)];
            }
            else if (sign < 0)
            {
                inAnimationName = m_names[2 + Mathf.Clamp(diff, 1, 2)];
            }
        }
        else
        {
            if (winner == 0)
            {
                if (sign >= 0)
                {
                    // Other sports use the HUDTournament layout shifted by four: winner 0 picks 5
                    // to 10, winner 1 picks 11 to 16. For example, winner 1 with me 2 and opponent
                    // 4 gives diff 2, so m_names[15].
                    inAnimationName = m_names[7 + Mathf.Clamp(diff, 0, 3)];
                }
                else
                {
                    inAnimationName = m_names[6 - Mathf.Clamp(diff - 1, 0, 1)];
                }
            }
            else if (winner == 1)
            {
                if (sign <= 0)
                {
                    inAnimationName = m_names[13 + Mathf.Clamp(diff, 0, 3)];
                }
                else
                {
                    inAnimationName = m_names[12 - Mathf.Clamp(diff - 1, 0, 1)];
                }
            }
        }
    }

    void UpdateInformation()
    {
        for (int i = 0; i < players.Length; ++i)
        {
            if (m_saveData.sport == eSport.Tennis)
            {
                // Tennis scores must stay within 0..5 to index the point-name table.
                players[i].labelScore.text = m_scoreTennis[(m_saveData.score[i])];
            }
            else
            {
                players[i].labelScore.text = Convert.ToString(m_saveData.score[i]);
            }

            if (m_saveData.isFinished)
            {
                players[i].labelPerfect.gameObject.SetActive(m_saveData.isPerfect[i]);

                if (m_saveData.sport == eSport.Tennis)
                {
                    // At a tennis finish, the winner's score label is replaced by the game sprite,
                    // while the loser keeps the score.
                    players[i].labelScore.gameObject.SetActive(i != m_saveData.isWinner);
                    players[i].spriteGame.enabled = (i == m_saveData.isWinner);
                }
                else
                {
                    players[i].spriteScoreGame.enabled = (i == m_saveData.isWinner);
                }
            }
        }
    }

    void OnEventResult()
    {
        // The perfect sound plays only at a finish where either player was perfect; every other
        // update plays the point sound.
        if (m_saveData.isFinished && (m_saveData.isPerfect[0] || m_saveData.isPerfect[1]))
        {
            AudioManager.Instance.PlayAudioClip(audioPerfect);
        }
        else
        {
            AudioManager.Instance.PlayAudioClip(audioPoint);
        }

        UpdateInformation();
        // Raised after the labels change, so listeners see the updated display.
        if (onUpdateEvent != null) onUpdateEvent();
    }
}
