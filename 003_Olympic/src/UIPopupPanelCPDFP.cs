/*
 * Shows an Android inline web view over the area of texImage when this popup first opens on a
 * store platform, and closes it when the popup leaves. A coroutine waits half a second, picks
 * density factors from the device DPI and resolution, scales the texture's position and size and
 * the screen size by them, and opens the web view at the resulting rectangle. The close button
 * calls Out, whose OnOut override unsubscribes the JS callback and closes the view.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class UIPopupPanelCPDFP : UIPopupPanel {
	
	public GameObject	btnClose;	
	public UITexture	texImage;

	public System.Action 	onRefresh;

	
	#region <UNITY_EVENT>
	
	void Awake()
	{
		UIEventListener.Get(btnClose).onClick += OnEventClicked;
	}

	#endregion
	
	/////////////////////////////////////////////////////////////////
	#region <EVENT_HANDLER>
	
	#endregion
	
	/////////////////////////////////////////////////////////////////
	#region <DELEGATE>
	
	protected override void OnIn(bool isFirstCall)
	{			
		// Opening happens only on the first call and off the None store, so reopening the panel
		// does not stack web views.
		if (isFirstCall && CommonDefine.GetPlatform() != Olympic.Common.eStore.None)
		{			
			StartCoroutine("CoPlayWebview");
		}
	}
	
	IEnumerator CoPlayWebview()
	{
		yield return new WaitForSeconds(0.5f);

		// Both factors default to the inverse of the device density, for example 0.5 at density 2,
		// and specific DPI and resolution cases below override them.
		float logicalDensity = 1.0f / DisplayMetricsAndroid.Density;
		float spriteDensity = 1.0f / DisplayMetricsAndroid.Density;

		switch (DisplayMetricsAndroid.DensityDPI)
		{
		case 240:
			if (DisplayMetricsAndroid.WidthPixels == 480 && DisplayMetricsAndroid.HeightPixels == 800) {//480X800
				logicalDensity = 1.0f;
			} else if (DisplayMetricsAndroid.WidthPixels == 720 && DisplayMetricsAndroid.HeightPixels == 1280) {//720X1280					
				logicalDensity = 1.0f;
				spriteDensity = 1.0f;
			}
			break;
			
		case 480:// 800x1280
			spriteDensity = 0.5333f;
			break;

		case 640:
			spriteDensity = 0.5f; // 800x1280
			break;

		} // switch (DisplayMetricsAndroid.DensityDPI)		
	
		// 안드로이드 lcd 밀도정보 dpi		
		DisplayMetricsAndroid.Log();

		// ------Compute------
		// sprite width height
		float center_x = texImage.transform.localPosition.x * spriteDensity;
		float center_y = texImage.transform.localPosition.y * spriteDensity;
		float sprite_w = (float)texImage.width * spriteDensity;
		float sprite_h = (float)texImage.height * spriteDensity;		

		// Screen.width.heigth
		float screen_w = (float)Screen.width * logicalDensity;
		float screen_h = (float)Screen.height * logicalDensity;
		
		// sprite center
		float term_x = Mathf.Abs(screen_w - sprite_w) * 0.5f;
		// Each term is half the gap between screen and sprite, so with screen 720, sprite 400 and
		// centre 0 it is 160, giving x of 160.
		float term_y = Mathf.Abs(screen_h - sprite_h) * 0.5f;
		
		float x = Mathf.Abs(term_x - center_x);
		float y = Mathf.Abs(term_y - center_y);
		Rect webFrame = new Rect (x, y, sprite_w, sprite_h);
				
		// The handler is added before the view is shown and removed again in OnOut.
		EtceteraAndroidManager.inlineWebViewJSCallbackEvent += CallbackEvent;
		EtceteraAndroid.inlineWebViewShow("https://promo.example/ad/index1.html", (int)webFrame.x, (int)webFrame.y, (int)webFrame.width, (int)webFrame.height);
	
	}

	void CallbackEvent(string message) 
	{
		
	}
	
	protected override void OnOut()
	{
		// Uses the same platform check as OnIn, so closing runs only where a view could have
		// opened.
		if (CommonDefine.GetPlatform() != Olympic.Common.eStore.None)
		{
			EtceteraAndroidManager.inlineWebViewJSCallbackEvent -= CallbackEvent;
			EtceteraAndroid.inlineWebViewClose();
		}
	}

	void OnEventClicked(GameObject go)
	{
		if (go == btnClose)
		{
			Out();
		}
	}
	
	#endregion
	
	/////////////////////////////////////////////////////////////////
	#region <PUBLIC_METHOD>
	
	#endregion
}
