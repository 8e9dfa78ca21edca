/*
 * One player slot of the four-player screens. Setting copies the player's picture, flag, name and
 * is-me marker into the widgets, and Show covers or uncovers the slot with a black overlay.
 */
using UnityEngine;
using System;

public class UIIngameHUDInOutro4PSlot : MonoBehaviour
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

	//==================================================================
	// Field.
	//==================================================================
	public UITexture texProfile = null;
	public UISprite spriteFlag = null;
	public UISprite spriteMe = null;
	public UILabel labelName = null;
	public GameObject objectBlack = null;

	private IngameRankingSystem.GamePlayer m_player;

	//==================================================================
	// Public methods.
	//==================================================================
	public void Setting(IngameRankingSystem.GamePlayer gamePlayer)
	{
		m_player = gamePlayer;

		texProfile.mainTexture = m_player.image;
		// Resetting to white removes any tint left on the profile texture.
		texProfile.color = Color.white;
		spriteFlag.spriteName = m_player.flag;

		// spriteMe and labelName are optional and are skipped when unassigned.
		if (null != spriteMe)
			spriteMe.gameObject.SetActive(m_player.isMe);

		if (null != labelName)
			labelName.text = m_player.name;
	}

	public void Show(bool _isShow)
	{
		// The overlay is the inverse of _isShow: Show(false) activates objectBlack.
		objectBlack.SetActive(!_isShow);
	}
}
