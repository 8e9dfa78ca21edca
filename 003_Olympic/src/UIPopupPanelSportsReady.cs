/*
 * Pre-game popup that shows a character line chosen by the current sport, plays an intro animation
 * and queues a second one after it. Play and Stop return the length of the Animation's default
 * clip so callers can wait for it. Awake is guarded by m_isAwake, so Play can run the setup itself
 * before Unity has called Awake.
 */
using UnityEngine;

public class UIPopupPanelSportsReady : UIPopupPanel {


	private UISprite m_spriteChar;
	private UILabel m_labelSpeak;


	private string[] m_animationName;
	private bool m_isAwake = false;

    private string[] speak = { "농구하면 역시\n덩크 슛을 쏴야죠.\n안 그런가요?", "드루와! 드루와!!", "빵야!! 빵야!!" };

	void Awake()
	{
		if( m_isAwake ) return;

		IngameUtility.FindComponent<UISprite>( gameObject, ref m_spriteChar, "SpriteNPC_Character" );
		IngameUtility.FindComponent<UILabel>( gameObject, ref m_labelSpeak, "Label" );

		IngameUtility.FindAnimNames( GetComponent<Animation>(), ref m_animationName );

		m_isAwake = true;
	}


    public float Play( int charId )
	{
		// Play may be called on a panel whose Awake has not run yet.
		if( !m_isAwake ) Awake();


		// Any other sport leaves the label's previous text in place.
		switch( GameData.Instance.CurrentGame )
		{
			case Olympic.Common.eSport.Skeet:
				m_labelSpeak.text = speak[0];
				break;

			case Olympic.Common.eSport.Football:
				m_labelSpeak.text = speak[1];
				break;

			case Olympic.Common.eSport.Tennis:
				m_labelSpeak.text = speak[2];
				break;
		}



		IngameUtility.PlayAnim( GetComponent<Animation>(), m_animationName[1], false, 0.5f );
		GetComponent<Animation>().PlayQueued( m_animationName[0] );

		// This is the length of the component's default clip, not necessarily the length of the
		// clips just played.
		return GetComponent<Animation>().clip.length;
	}
	public float Stop()
	{
		IngameUtility.PlayAnim( GetComponent<Animation>(), m_animationName[1], true, 0.5f );

		return GetComponent<Animation>().clip.length;
	}






}
