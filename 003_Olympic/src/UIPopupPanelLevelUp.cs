/*
 * A level-up popup that finds its child objects by hierarchy path in Awake and hides the reward
 * template. It restarts the win particle each time it is shown and closes through the OK button or
 * the back button. CalcPosition gives reward positions for one to three rewards.
 */
using UnityEngine;

public class UIPopupPanelLevelUp : UIPopupPanel
{
	public class RewardInfo
	{
		public GameObject	gobject;
		public UISprite		spriteBg;
		public UISprite		spriteReward;
		public UILabel		labelReward;
		public UILabel		labelNumber;

		public void init( GameObject obj )
		{
			gobject = obj;
			spriteBg = gobject.GetComponent<UISprite>();
			IngameUtility.FindComponent<UISprite>		(gobject, ref spriteReward, "SpriteReward" );
			IngameUtility.FindComponent<UILabel>		(gobject, ref labelReward, "SpriteRewardName","Label" );
			IngameUtility.FindComponent<UILabel>		(gobject, ref labelNumber, "SpriteBoard", "Label" );
		}
	}

	GameObject rewardOrigin;
	GameObject rewardMin;
	GameObject rewardMax;
	GameObject ptcWin;
	GameObject btnOk;

	UILabel labelLevel;

	void Awake()
	{
		IngameUtility.FindGameObject(gameObject, ref btnOk, "BtnOk" );
		IngameUtility.FindGameObject(gameObject, ref rewardOrigin, "Bg", "SpriteBoard", "SpriteLevelupReward", "SpriteRewardBG" );
		IngameUtility.FindGameObject(gameObject, ref rewardMin, "Bg", "SpriteBoard", "SpriteLevelupReward", "RewardMin" );
		IngameUtility.FindGameObject(gameObject, ref rewardMax, "Bg", "SpriteBoard", "SpriteLevelupReward", "RewardMax" );
		IngameUtility.FindGameObject(gameObject, ref ptcWin, "Bg", "ParticleWin" );
		IngameUtility.FindComponent<UILabel> (gameObject, ref labelLevel, "Bg", "SpriteBoard", "SpriteStar", "LabelLevel"  );

		rewardOrigin.SetActive( false );

		UIEventListener.Get(btnOk).onClick += OnClickFunc;
	}

	protected override void OnIn(bool isFirstCall)
	{
		// Turning the particle off and on again restarts it each time the panel enters.
		ptcWin.SetActive( false );
		ptcWin.SetActive( true );
	}

	protected override void OnUpdate()
	{
		if(InputHelper.IsPressedBackButton && UIPopupPanelManager.Instance.isOutPanel(this))
		{
			UIPlaySound.TakeOutSound(btnOk);
			OnClickFunc(btnOk);
		}
	}

	/// <summary>
	/// One reward sits at the template position. Otherwise rewardMax's x acts as the spacing. For
	/// example, with minX -1, spacing 1 and two rewards, the offset is 0.5, so index 0 goes to -0.5
	/// and index 1 to 0.5. Three rewards get no offset.
	/// </summary>
	Vector3 CalcPosition( int index, int number )
	{
		if (number == 1)
			return rewardOrigin.transform.position;

		float xPos = (3 - number) == 0 ? 0 : (rewardMax.transform.position.x * ((3 - number) / 2.0f ));

		float x = rewardMin.transform.position.x + xPos + (rewardMax.transform.position.x * index);
		return new Vector3( x, rewardMin.transform.position.y, 0 );
	}

	void OnClickFunc( GameObject go )
	{
		Out();
	}
}
