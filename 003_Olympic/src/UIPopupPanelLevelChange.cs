/*
 * Shows a popup announcing that a sport's level went up or down. Awake wires the OK button and
 * caches the animation names, and Play relies on both. Play picks the up or down animation and
 * sound, then fills in the sport icon, the localized title and message, and the old and new level
 * numbers. Pressing OK runs OnOut, which switches to the EndGame scene.
 */
using UnityEngine;
using Olympic.Common;

public class UIPopupPanelLevelChange : UIPopupPanel {

	public Animation animationLevel;

	public UISprite spriteSport;
    public UILabel labelTitle;
    public UILabel labelMessage;

	public UILabel labelBeforeLevel;
	public UILabel labelAfterLevel;

	public GameObject objectOK;

	public AudioClip audioLevelUp, audioLevelDown;

	private string[] m_animationName;

	void Awake()
	{
		UIEventListener.Get( objectOK ).onClick = OnClick;
		IngameUtility.FindAnimNames( animationLevel, ref m_animationName );
	}


	public void Play( eSport _sport, int _beforeLevel, int _afterLevel, bool _isUp )
	{
		// Index 0 is used for a level up and index 1 for a level down, in the order FindAnimNames
		// returns them. The Animation therefore needs at least two clips.
		string name = m_animationName[ _isUp ? 0 : 1 ];
		animationLevel.Play( name );

		spriteSport.spriteName = CommonSpriteName.GetSportMark( _sport );


        string txtMessage;
		if( _isUp )
		{
            txtMessage = I2.Loc.LocalizationManager.GetTermTranslation( "LevelChange_UpMessage" );
			AudioManager.Instance.PlayAudioClip( audioLevelUp );
		}
		else
		{
            txtMessage = I2.Loc.LocalizationManager.GetTermTranslation( "LevelChange_DownMessage" );
			AudioManager.Instance.PlayAudioClip( audioLevelDown );
		}

        labelMessage.text = txtMessage;


		// The sport's enum name doubles as its localization term, and the translated name is
		// passed as the argument of the title term.
		string txtSportTitle = I2.Loc.LocalizationManager.GetTermTranslation( _sport.ToString() );

		labelTitle.text = I2.Loc.LocalizationManager.GetTermTranslationArgs( "LevelChange_Title", txtSportTitle );



		labelBeforeLevel.text = _beforeLevel.ToString();
		labelAfterLevel.text = _afterLevel.ToString();
	}



	protected override void OnOut()
	{
        SceneManager.Instance.ChangeScene( SceneManager.Scene.EndGame );
	}






	private void OnClick( GameObject go )
	{
		if( objectOK == go )
		{
			OnOut();
		}
	}
}
