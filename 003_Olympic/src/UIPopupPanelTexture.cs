/*
 * Full-screen image popup. Play gives the texture a new material, resets its size to the size
 * captured on the first call, and stretches one axis so the 640x960 layout matches the screen's
 * aspect ratio. It then shows the image fully opaque. When fading is on, OnUpdateUI lowers the
 * alpha by one per second and stops the panel through UIPopupPanelManager once the alpha reaches
 * zero.
 */
using UnityEngine;

public class UIPopupPanelTexture : UIPopupPanel {


	public const float DEFAULT_SCREEN_WIDTH = 640f;
	public const float DEFAULT_SCREEN_HEIGHT = 960f;


	protected UITexture uiTexture;

	private float m_alpha = 0f;
	private bool m_isFade = true;
	private int m_baseWidth = 0;
	private int m_baseHeight = 0;

	void Awake()
	{
		IngameUtility.FindComponent<UITexture>( gameObject, ref uiTexture, "Texture" );
	}


	public void Play( Texture2D _texture, bool _isFade )
	{
		uiTexture.material = CreateMaterial();
		uiTexture.mainTexture = _texture;

		// The designed size is captured on the first Play only, so repeated calls don't compound
		// the stretching.
		if( m_baseWidth == 0 )
		{
			m_baseWidth = uiTexture.width;
			m_baseHeight = uiTexture.height;
		}
		int width = m_baseWidth;
		int height = m_baseHeight;
		uiTexture.width = width;
		uiTexture.height = height;

		float sw = Screen.width;
		float sh = Screen.height;
		float ratioWidth = sw / DEFAULT_SCREEN_WIDTH;
		float ratioHeight = sh / DEFAULT_SCREEN_HEIGHT;
		
		// For example, on a 1280x960 screen ratioWidth is 2 and ratioHeight is 1, so the width is
		// doubled and the height kept.
		if( ratioWidth > ratioHeight )
		{
			float ratio = ratioWidth / ratioHeight;
			uiTexture.width = ( int )( uiTexture.width * ratio );
		}
		else
		{
			float ratio =  ratioHeight / ratioWidth;
			uiTexture.height = ( int )( uiTexture.height * ratio );
		}

		m_isFade = _isFade;

		uiTexture.color = Color.white;
		m_alpha = 1f;
	}


	protected override void OnUpdateUI()
	{
		if( !m_isFade )
		{
			return;
		}

		if( m_alpha > 0f )
		{
			// Going from 1 to 0 takes about one second. Clamp01 stops the alpha at 0, so the next
			// frame takes the else branch and stops the panel.
			m_alpha = Mathf.Clamp01( m_alpha - Time.deltaTime * 1.0f );
			Color c = uiTexture.color;
			c.a = m_alpha;
			uiTexture.color = c;
		}
		else
		{
			UIPopupPanelManager.Stop( this );
		}
	}



	private Material CreateMaterial()
	{
		Shader _shader = Shader.Find( "Unlit/Transparent Colored" );
		return new Material( _shader );
	}
}
