/*
 * Fills the end-of-set results popup for two players. Setting binds names, flags, images and the
 * round mode. SetScore writes every set's scores, chooses the in-animation from the current set's
 * winner and flags a perfect game. The set point labels first show the previous totals passed to
 * SetScore, while the new totals wait in fields until OnSetPointUp swaps them in and plays a
 * sound. When shown, OnIn fires onActionPerfect for a perfect game and registers Out as the
 * complete event.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupPanelArcheryHUDResult : UIPopupPanel
{
    [System.Serializable]
    public class Player
    {
        public UITexture texUser;
        public UISprite spriteFlag;

        public GameObject objectMe;

        public UILabel labelName;
    }

	public UILabel[] labelMyScore;
	public UILabel[] labelOtherScore;

    public UILabel labelMySetCount;
    public UILabel labelOtherSetCount;

    public UISprite spriteMySetCount;
    public UISprite spriteOtherSetCount;

    public GameObject objectPerfectGame;

    public Player[] players;

    public AudioClip audioScoreUp;
    public AudioClip audioPerfect;

	private string[] nameList;

    private int m_saveMySetPoint = 0;
    private int m_saveOtherSetPoint = 0;

    private ArcheryDefine.RoundState m_state;

    public System.Action onActionPerfect;

	void Awake()
	{
		// Clip order matters: SetScore takes index 0 for a set won, index 1 for a set lost and
		// index 2 for a tie.
		IngameUtility.FindAnimNames(animationObject, ref nameList);
	}

    protected override void OnIn(bool isFirstCall)
    {
        if (objectPerfectGame.activeSelf)
        {
            if (onActionPerfect != null)
            {
                onActionPerfect();
            }
        }

        SetCompleteEvent(Out);
    }

	public void Setting(IngameRankingSystem.Tournament tournament, ArcheryDefine.RoundState _state)
	{
        for (int index = 0; index < players.Length; index++)
        {
            players[index].texUser.mainTexture = tournament.players[index].image;
            players[index].spriteFlag.spriteName = tournament.players[index].flag;
            players[index].labelName.text = tournament.players[index].name;

            if (players[index].objectMe != null)
            {
                // Only slot 0 gets the me marker, so tournament player 0 has to be the local
                // player.
                players[index].objectMe.SetActive(index == 0);
            }
        }

        m_state = _state;

        // Set point labels appear only in regular rounds; the shoot-off sprites start hidden in
        // either mode.
        bool show = m_state == ArcheryDefine.RoundState.Round;
        labelMySetCount.gameObject.SetActive(show);
        labelOtherSetCount.gameObject.SetActive(show);

        spriteMySetCount.gameObject.SetActive(false);
        spriteOtherSetCount.gameObject.SetActive(false);
	}

    public void SetScore(List<int> myScore, List<int> otherScore, int mySetPoint, int otherSetPoint, int prevMySetPoint, int prevOtherSetPoint, int setCount)
    {
        // setCount is one-based, so set 3 reads element 2 of both score lists.
        int index = setCount - 1;

        inAnimationName = nameList[2];
        if (myScore[index] > otherScore[index])
        {
            inAnimationName = nameList[0];
        }
        else if (myScore[index] < otherScore[index])
        {
            inAnimationName = nameList[1];
        }

        m_saveMySetPoint = mySetPoint;
        m_saveOtherSetPoint = otherSetPoint;

        // The labels first show the previous set points, and the new ones saved above wait for
        // OnSetPointUp.
        SettingScore(myScore, labelMyScore, prevMySetPoint, labelMySetCount);
        SettingScore(otherScore, labelOtherScore, prevOtherSetPoint, labelOtherSetCount);

        // A perfect game means at least 6 set points for me while the opponent has none.
        bool perfect = mySetPoint >= 6 && otherSetPoint == 0;
        objectPerfectGame.SetActive(perfect);
    }

    private void SettingScore(List<int> scoreList, UILabel[] labelScore, int setPoint, UILabel labelSetPoint)
    {
        // Label slots past the recorded sets are blanked. For example, 3 scores on 5 labels leaves
        // the last two empty.
        for (int index = 0; index < labelScore.Length; index++)
        {
            if (index < scoreList.Count)
            {
                labelScore[index].text = scoreList[index].ToString();
            }
            else
            {
                labelScore[index].text = string.Empty;
            }
        }

        labelSetPoint.text = setPoint.ToString();
    }

    private void OnSetPointUp()
    {
        bool isPerfectScore = false;

        switch (m_state)
        {
            case ArcheryDefine.RoundState.Round:
                // At 6 or more set points, that side's number is replaced by its sprite. If either
                // side reaches it, the perfect sound plays instead of the score-up sound.
                bool myIsShotOff = m_saveMySetPoint >= 6;
                labelMySetCount.gameObject.SetActive(!myIsShotOff);
                spriteMySetCount.gameObject.SetActive(myIsShotOff);

                bool otherIsShotOff = m_saveOtherSetPoint >= 6;
                labelOtherSetCount.gameObject.SetActive(!otherIsShotOff);
                spriteOtherSetCount.gameObject.SetActive(otherIsShotOff);

                labelMySetCount.text = m_saveMySetPoint.ToString();
                labelOtherSetCount.text = m_saveOtherSetPoint.ToString();

                isPerfectScore = myIsShotOff || otherIsShotOff;
                break;
            case ArcheryDefine.RoundState.ShootOff:
                // In a shoot-off, only the winner's sprite is shown. On a tie, both sprites keep
                // the hidden state set in Setting.
                if (m_saveMySetPoint != m_saveOtherSetPoint)
                {
                    bool mySet = m_saveMySetPoint > m_saveOtherSetPoint;

                    spriteMySetCount.gameObject.SetActive(mySet);
                    spriteOtherSetCount.gameObject.SetActive(!mySet);
                }
                break;
        }

        if (isPerfectScore)
        {
            AudioManager.Instance.PlayAudioClip(audioPerfect);
        }
        else
        {
            AudioManager.Instance.PlayAudioClip(audioScoreUp);
        }
    }
}
