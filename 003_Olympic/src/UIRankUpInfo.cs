/*
 * Holds the display fields for the user moving up and the user moving down, and tracks whether the
 * rank-up presentation has finished. Play stores the new rank and clears IsFinish. FinishAnimator
 * sets IsFinish, which UIPopupPanelRankUp checks before the back button may close it.
 */
using UnityEngine;

public class UIRankUpInfo : MonoBehaviour
{
	[System.Serializable]
	public class UserInfo
	{
		public UITexture texImage;
		public UISprite spriteMedal;
		public UILabel	labelRank;
		public UILabel	labelName;
		public UILabel	labelScore;
	}
	public UserInfo m_rankUp;
	public UserInfo m_rankDown;

	public bool IsFinish{ get; set; }

	int m_afterMyrank;

	public void Play( ModeRankingUP _modeRankingUp)
	{
		m_afterMyrank = _modeRankingUp.afterMyRank;
		IsFinish = false;
	}

	#region menthod

	void ChangeRank()
	{
		// An empty sprite name means no medal for this rank, so the number label is shown instead.
		string medalSpriteName = CommonSpriteName.GetRankMedalIcon(m_afterMyrank);
		if(string.IsNullOrEmpty(medalSpriteName))
		{
			m_rankUp.spriteMedal.gameObject.SetActive(false);
			m_rankUp.labelRank.gameObject.SetActive(true);
		}
		else
		{
			m_rankUp.labelRank.gameObject.SetActive(false);
			m_rankUp.spriteMedal.gameObject.SetActive(true);
			m_rankUp.spriteMedal.spriteName = medalSpriteName;
		}
		// The text is set even when the label is hidden, and rank 0 shows "-".
		m_rankUp.labelRank.text = m_afterMyrank == 0 ? "-" : m_afterMyrank.ToString();
		
	}

	void FinishAnimator()
	{
		IsFinish = true;
	}
	#endregion
}
