/*
 * One player slot of the two-player intro, outro and ranking screens. Settings fills the slot from
 * a GamePlayer and hides every medal and result widget. It then picks an animation name from the
 * Type and shows the widgets that fit, and PlayAnimation later plays that stored name. The
 * animation names are collected in Awake and read in blocks whose start indexes come from
 * AnimType.
 */
using UnityEngine;
using System;

public class UIIngameHUDInOutro2PSlot : MonoBehaviour
{
	//==================================================================
	// Define.
	//==================================================================
	public enum Type
	{
		Intro,
		Outro,
		Ranking,
	}

	/// <summary>
	/// The rank handed to Settings: Gold, Silver and Bronze are medal ranks 1 to 3, Default none.
	/// </summary>
	public enum CounterType
	{
		Default,
		Gold,
		Silver,
		Bronze,
	}

	/// <summary>
	/// These are start indexes into m_animNames: intro clips from 0, won clips 4 to 7 and lost
	/// clips 8 to 10, so the Animation needs at least eleven states to serve every branch below.
	/// </summary>
	public enum AnimType
	{
		Intro = 0,
		Won = 4,
		Lost = 8,
	}

	//==================================================================
	// Field.
	//==================================================================
	public Animation animationPlayer = null;
	public MeshRenderer meshPlayer = null;
	public UISprite spriteFlag = null;
	public UISprite spriteMe = null;
	public UISprite spriteMedal = null;
	public ParticleSystem particleMedal = null;
	public UISprite spriteMedalLight = null;

	// For Ranking.
	public UILabel labelWin = null;
	public UILabel labelLose = null;

	public UILabel labelName = null;

	private String m_playAnimName = String.Empty;
	private String[] m_animNames = null;

	private IngameRankingSystem.GamePlayer m_player;

	//==================================================================
	// MonoBehaviour implements.
	//==================================================================
	private void Awake()
	{
		IngameUtility.FindAnimNames(animationPlayer, ref m_animNames);
	}

	//==================================================================
	// Public methods.
	//==================================================================
	public void Settings(Type type, IngameRankingSystem.GamePlayer gamePlayer, bool isWin, int rank, int animIndex = 0)
	{
		m_player = gamePlayer;
		meshPlayer.material.mainTexture = m_player.image;
		spriteFlag.spriteName = m_player.flag;
		labelName.text = m_player.name;

		if (null != spriteMe)
			spriteMe.gameObject.SetActive(m_player.isMe);

		// Hiding everything first keeps a reused slot from showing an earlier medal or result.
		spriteMedal.gameObject.SetActive(false);
		spriteMedalLight.gameObject.SetActive(false);
		labelWin.gameObject.SetActive(false);
		labelLose.gameObject.SetActive(false);

		particleMedal.gameObject.SetActive(false);

		switch (type)
		{
			case Type.Intro: m_playAnimName = m_animNames[(int)AnimType.Intro + animIndex]; break;
			case Type.Outro:
				{
					// When CommonSpriteName gives no medal sprite for the rank, the slot plays a
					// lost clip and shows the lose label.
					String medalName = CommonSpriteName.GetOutroMedalIcon(rank);
					if (String.IsNullOrEmpty(medalName))
					{
						m_playAnimName = m_animNames[(int)AnimType.Lost + UnityEngine.Random.Range(0, 3)];
						labelLose.gameObject.SetActive(true);
					}
					else
					{
						// Random.Range(0, 4) yields 0 to 3, which picks one of the four won clips
						// at indexes 4 to 7.
						m_playAnimName = m_animNames[(int)AnimType.Won + UnityEngine.Random.Range(0, 4)];
						spriteMedal.gameObject.SetActive(true);
						particleMedal.gameObject.SetActive(true);
						spriteMedalLight.gameObject.SetActive(true);
						spriteMedal.spriteName = medalName;
						particleMedal.Play();
					}
				}
				break;
			case Type.Ranking:
				{
					if (isWin)
						m_playAnimName = m_animNames[(int)AnimType.Won + UnityEngine.Random.Range(0, 4)];
					else
						m_playAnimName = m_animNames[(int)AnimType.Lost + UnityEngine.Random.Range(0, 3)];

					labelWin.gameObject.SetActive(isWin);
					labelLose.gameObject.SetActive(!isWin);
				}
				break;
		}
	}

	public void PlayAnimation()
	{
		// Nothing plays until Settings has chosen a name.
		if (String.IsNullOrEmpty(m_playAnimName))
			return;

		animationPlayer.Stop();
		animationPlayer.Play(m_playAnimName);
	}
}
