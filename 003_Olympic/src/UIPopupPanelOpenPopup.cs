/*
 * Animates a letter popup in two chained steps, driven from OnUpdateUI through the m_onUpdate
 * delegate. Intro_Step1 spins the root about the Y axis while m_alpha fades the panel. When the
 * spin ends it resets the root and reuses m_linear to slide the letter paper to Y 45 over 1.5
 * seconds, then hands over to Intro_Step2. Intro_Step2 shows the confirm button at the end and
 * clears the delegate. A press or the back button during either step makes the rest play 60 times
 * faster.
 */
using UnityEngine;
using static IngameUtility;
using System;
using System.Text;
using DesignTool.Client;

public class UIPopupPanelOpenPopup : UIPopupPanel
{
	private enum RewardViewType
	{
		None		= -1,

		Info,
		Icon,
		Object,

		Count,
	}

	public GameObject	objRoot					= null;
	public GameObject	objLetterPaper			= null;
	public GameObject	objLetterPaperText		= null;
	public GameObject	objLetterPaperReward		= null;
	public GameObject	objRewardIcon			= null;
	public GameObject	objRewardInfo			= null;
	public GameObject	objRewardObject			= null;

	public GameObject	objRewardReceipt		= null;
	public GameObject	btnConfirm				= null;

	public UILabel		labelTitle				= null;
	public UILabel		labelTextContent		= null;
	public UILabel		labelRewardContent		= null;

	public UISprite		spriteRewardGacha		= null;
	public UILabel		labelRewardText			= null;
	public UISprite		spriteRewardIcon		= null;
	public UILabel		labelRewardNumber		= null;

	public UITexture	textureRewardObject		= null;
	public UILabel		labelRewardValue		= null;

	public UISprite		spriteFrame				= null;
	public UISprite		spriteBG				= null;
	public GameObject[]	objectStar				= null;

	private Action<float>			m_onUpdate				= null;
	private UIPanel					m_panel					= null;
	private bool					m_isSkip				= false;
	private bool					m_isReceive				= false;
	private Int32					m_contentLength			= 0;

	private	UIEffectLinear< Vector2>	m_move				= new UIEffectLinear<Vector2>();
	private	UIEffectLinear< Vector2>	m_scale				= new UIEffectLinear<Vector2>();
	private	UIEffectLinear< Single>		m_linear			= new UIEffectLinear<Single>();
	private	UIEffectLinear< Single>		m_alpha				= new UIEffectLinear<Single>();

	private	Shaking						m_shaking			= new Shaking();

	private	StringBuilder				m_strBuilder		= new StringBuilder();

	private RewardViewType				m_RewardViewType	= RewardViewType.None;

	private void Awake()
	{
		UIEventListener.Get( btnConfirm ).onClick += OnClickEvent;

		m_panel = gameObject.GetComponent<UIPanel>();

		// Measures how many single-space widths fit in the label: it shrinks the label to one
		// space, divides the saved width by that width, and then restores the width. For example,
		// a width of 600 with a 6-wide space gives 100.
		Int32 width = labelTextContent.width;
		labelTextContent.text = " ";
		labelTextContent.AssumeNaturalSize();

		m_contentLength					= width / labelTextContent.width;

		labelTextContent.width			= width;
	}

	protected override void OnUpdateUI()
	{
		// Skipping scales the step by 60, so one frame of about 1/60 s moves the effects forward
		// by about a second.
		Single deltaTime				= m_isSkip == true ? Time.deltaTime * 60.0f : Time.deltaTime;

		if ( m_onUpdate != null )
		{
			m_onUpdate( deltaTime );
		}
	}

	private void Intro_Step1( Single deltaTime )
	{
		if ( InputHelper.IsPressed || InputHelper.IsPressedBackButton ) m_isSkip = true;

		objRoot.transform.localRotation	= Quaternion.AngleAxis( m_linear.Value, Vector3.up );
		m_panel.alpha					= m_alpha.Value;

		m_alpha.Update( deltaTime );

		if ( m_linear.Update( deltaTime ) == true )
		{
			// The final rotation and alpha are written again after Update reports completion,
			// because the values applied above were read before this frame's update.
			objRoot.transform.localRotation = Quaternion.identity;
			m_panel.alpha				= m_alpha.Value;

			//////////////////////////////////////////////////////////////////////////

			Single from					= objLetterPaper.transform.localPosition.y;
			Single to					= 45.0f;

			m_linear.Init( from, to, to, 1.5f, easeOutQuart );
			m_linear.Play();

			m_onUpdate					= Intro_Step2;
		}
	}

	private void Intro_Step2( Single deltaTime )
	{
		if ( InputHelper.IsPressed || InputHelper.IsPressedBackButton ) m_isSkip = true;

		objLetterPaper.transform.SetPosAxis( m_linear.Value, Axis.Y, true );

		if ( m_linear.Update( deltaTime ) == true )
		{
			objLetterPaper.transform.SetPosAxis( m_linear.Value, Axis.Y, true );

			btnConfirm.SetActive( true );

			m_onUpdate					= null;
			m_isSkip					= false;
		}
	}

	private void OnClickEvent( GameObject go )
	{

	}
}
