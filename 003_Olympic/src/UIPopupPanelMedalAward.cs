/*
 * Result popup shown after a match. Play receives the players in finishing order: slots 0 to 2
 * become medals and slot 3 gets no medal. It fills in flags, photos and names for as many slots as
 * each array holds, shows the score change, saves the account, and plays either the local player's
 * national anthem for gold or a fallback clip. Pressing OK runs OnOut. If the level changed, OnOut
 * chains into UIPopupPanelLevelChange and stores the new level; otherwise it goes to the EndGame
 * scene.
 */
using UnityEngine;
using Olympic.Common;

public class UIPopupPanelMedalAward : UIPopupPanel {

	public GameObject[] objectMedals;
	public SkinnedMeshRenderer[] rendererFlag;
	public UILabel[] labelNames;
	public MeshRenderer[] rendererProfile;

	public UILabel labelLevelMessage;

	public UISprite spriteSport;
	public UILabel labelSport;

	public UILabel labelAddScoreOffest, labelScoreOffest;

	public GameObject btnOK;

	public AudioClip audioNation, audioResultNoGoad;


	public UILabel labelMedal, labelLevel;



	private eSport m_sport;
	private GameLevelOffset m_levelOffest;
	private eMedal m_myMedal;
	private int m_upScoreOffset;


	void Awake()
	{
		UIEventListener.Get( btnOK ).onClick += OnClick;
	}


	public void Play( IngameRankingSystem.GamePlayer[] gamePlayers, ScoreOffset scoreOffset, eSport sport, GameLevelOffset levelOffset)
	{
		m_levelOffest = levelOffset;
		m_sport = sport;

		Texture2D texture;

		string myFlag = string.Empty;
		for( int i = 0; i<gamePlayers.Length; i++ )
		{
			// Only the local player's slot shows its medal object. Unlike the other arrays,
			// objectMedals is not length-checked, so it needs an entry for every player.
			objectMedals[i].SetActive( gamePlayers[i].isMe );

			texture = AssetBundleManager.Instance.GetFlagImage( gamePlayers[i].flag );
			if( rendererFlag.Length > i && null != texture)
			{
				rendererFlag[i].material.mainTexture = texture;
			}

			if( rendererProfile.Length > i )
			{
				rendererProfile[i].material.mainTexture = gamePlayers[i].image;
			}

			if( labelNames.Length > i )
			{
				labelNames[i].text = gamePlayers [i].name;
			}

			if( gamePlayers[i].isMe )
			{
				if( i == 3 )
				{
                    labelMedal.text = I2.Loc.LocalizationManager.GetTermTranslation( "NoneMedal" );
				}
				else
				{
					// Slot 0 becomes (eMedal)1, slot 1 becomes 2, and so on. The medal's enum name
					// is also its localization term.
					m_myMedal = ( eMedal )( i+1 );
                    labelMedal.text = I2.Loc.LocalizationManager.GetTermTranslation( m_myMedal.ToString() );
				}

				myFlag = gamePlayers[i].flag;
			}
		}

		labelSport.text = I2.Loc.LocalizationManager.GetTermTranslation( m_sport.ToString() );
		labelLevelMessage.text = I2.Loc.LocalizationManager.GetTermTranslationArgs( "MedalAward_Level_Message", labelSport.text );


		spriteSport.spriteName = CommonSpriteName.GetSportMark( m_sport );

		labelAddScoreOffest.text = scoreOffset.Value.ToString();
		labelScoreOffest.text = scoreOffset.Before.ToString();
		// Kept so that onUpScoreOffest can later replace the shown Before value with After.
		m_upScoreOffset = scoreOffset.After;

		AccountManager.Instance.SaveAccountInfo();



		AudioManager.Instance.StopBGA();
		if( m_myMedal == eMedal.Gold )
		{
			// The local player's flag code is looked up as a country record, and that record's
			// Anthem names the sound clip to load.
			BaseCommon.BaseCountry_Code _code = TableManager.Instance.Country.GetCode3( myFlag );
			AudioClip audio = AssetBundleManager.Instance.GetNationalAnthemSound( _code.Anthem );
			AudioManager.Instance.PlayBGAClip( audio, false );
		}
		else
		{
			AudioManager.Instance.PlayBGAClip( audioResultNoGoad, false );
		}


		labelLevel.text = levelOffset.Before.ToString();
	}

	private void onUpScoreOffest()
	{
		labelScoreOffest.text = m_upScoreOffset.ToString();
	}


	protected override void OnOut()
	{
		// A non-zero Value means the level changed, and its sign picks the up or down presentation
		// in the next popup.
		if( m_levelOffest.Value != 0 )
		{
			UIPopupPanelLevelChange _uiPopupLevelChange = UIPopupPanelManager.PlayPopup<UIPopupPanelLevelChange>( PopupAttribute.None );
			_uiPopupLevelChange.Play( m_sport, m_levelOffest.Before, m_levelOffest.After, m_levelOffest.Value > 0 );


			// The new level is written into GameData after the follow-up popup starts. This
			// expects GameLevel to hold an entry for m_sport.
			GameData.Instance.GameLevel.Find( (GameLevelData data)=>{ return data.Sport == m_sport; }).Level = m_levelOffest.After;
		}
		else
		{
            SceneManager.Instance.ChangeScene( SceneManager.Scene.EndGame );
		}
	}

	private void OnClick( GameObject go )
	{
		if( btnOK == go )
		{
			OnOut();
		}
	}
}
