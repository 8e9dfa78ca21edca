/*
 * When first shown, copies the full screen into a reused RGB24 texture. It then writes the image
 * as a PNG file under the main storage path.
 */
using UnityEngine;
using System.IO;

public class UIPopupPanelBoastFrame : UIPopupPanel
{
	Texture2D m_screenImgae;

	protected override void OnIn(bool isFirstCall)
	{
		if(isFirstCall)
		{
			if(m_screenImgae == null)
				m_screenImgae = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

			m_screenImgae.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
			m_screenImgae.Apply();

			string path = CommonDefine.GetMainStoragePath() + "/BoastScreenShot.png";
			File.WriteAllBytes(path, m_screenImgae.EncodeToPNG());
		}
	}
}
