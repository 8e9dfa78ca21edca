/*
 * Prepares the sport intro screen. Play records the chosen sport as the current game and picks its
 * intro image, and OnEyecatchFinish starts that game through GameData.
 */
using UnityEngine;

public class UIPopupPanelEyecatch : UIPopupPanel
{
	public UITexture texIcon;

	public AudioClip inAudioClip;

	protected override void OnIn(bool isFirstCall)
	{
		// The entry sound plays only on the first opening.
		if (isFirstCall)
			AudioManager.Instance.PlayAudioClip(inAudioClip);
    }

	public void Play(Olympic.Common.eSport _game)
	{
		GameData.Instance.CurrentGame = _game;

		// Sports that are not listed keep index 0.
		int iconIdx = 0;
		switch (_game)
		{
			case Olympic.Common.eSport.Skeet: iconIdx = 1; break;
			case Olympic.Common.eSport.Football: iconIdx = 3; break;
			case Olympic.Common.eSport.Tennis: iconIdx = 6; break;
			case Olympic.Common.eSport.Archery: iconIdx = 7; break;
			case Olympic.Common.eSport.TableTennis: iconIdx = 4; break;
			case Olympic.Common.eSport.Basketball: iconIdx = 5; break;
		}

		texIcon.mainTexture = AssetBundleManager.Instance.GetEyecatchImage(iconIdx);
	}

	private void OnEyecatchFinish()
	{
		GameData.Instance.PlayGame();
	}
}
