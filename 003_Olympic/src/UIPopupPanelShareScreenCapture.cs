/*
 * On opening, captures the current screen and paints a "Boast" banner, scaled to the screen width,
 * over its bottom rows. It also adds a white border, saves the result as a PNG at FilePath, and
 * shows it in a UITexture. OnIn scales the banner first and then starts the capture coroutine,
 * because CreateShareFrame reads the banner's size and pixels. The coroutine waits for the end of
 * the frame before reading pixels. All frame painting happens before Apply, so the saved file and
 * the displayed texture both include the frame.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class UIPopupPanelShareScreenCapture : UIPopupPanel
{
    enum SNS
    {
        None = -1,
        Weibo = 0,
        Yixin,
        Weixin,
        QQ,
        Count,
    }

    public UITexture screenCapture;
    public GameObject[] btnSNS;

    private Texture2D m_texBoast;

    public string FilePath
    {
        get
        {
            // With the default fields this is "screenshot.png" inside the main storage folder.
            // Each capture overwrites the same file.
            return Path.Combine(CommonDefine.GetMainStoragePath(), string.Format("{0}.{1}", fileName, fileFormat));
        }
    }

    public string fileName = "screenshot";
    public string fileFormat = "png";
    public int boastWidth = 641;
    public int boastHeight = 124;
    public int frameSize = 10;

    void Awake()
    {
        foreach (var item in btnSNS)
        {
            UIEventListener.Get(item).onClick += OnEventClick;
        }
    }

    protected override void OnIn(bool isFirstCall)
    {
        m_texBoast = AssetBundleManager.Instance.TextureAsset.GetTexure("Boast") as Texture2D;
        
        if(null != m_texBoast)
        {
            // ↓ 현재 스크린의 비율로 TextureScale
            float ratio = (float)Screen.width / (float)boastWidth;
            // Example: on a screen 1282 pixels wide the ratio is 2.0, so the banner's target size
            // is 1282 by 248.
            TextureScale.Bilinear(m_texBoast, Screen.width, (int)(boastHeight * ratio));
        }

        StartCoroutine(CoScreenshot());
    }

    private IEnumerator CoScreenshot()
    {
        // ReadPixels must run after the frame has been rendered, or it reads an incomplete back
        // buffer.
        yield return new WaitForEndOfFrame();

        // RGB24 holds no alpha channel, and false turns off mipmaps, so the texture matches the
        // screen one to one.
        var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        yield return 0;

        CreateShareFrame(ref texture);
        texture.Apply();

        byte[] bytes = texture.EncodeToPNG();
        File.WriteAllBytes(FilePath, bytes);
        // ↓은 스크린샷의 비율을 유지한채, with가 560인 Texture를 만들기 위함!!!
        screenCapture.mainTexture = texture;
        // Fixes the displayed height at 560 and keeps the screen's aspect ratio. For example, 1280
        // by 720 gives a ratio of about 0.778 and a width of 996.
        float ratio = 560.0f / Screen.height;
        screenCapture.width = Convert.ToInt32(Screen.width * ratio);
    }

    /// <summary>
    /// Texture row 0 is the bottom row. Rows below the banner's height take banner pixels where a
    /// banner column exists; columns past the banner's width in those rows keep the screenshot. So
    /// the bottom border appears only when there is no banner or the banner is shorter than
    /// frameSize. The right and top tests use a strict &gt;, so with frameSize 10 and width 1280
    /// the right border covers columns 1271 to 1279.
    /// </summary>
    void CreateShareFrame(ref Texture2D _texture)
    {
        // 좌측 하단이 (0,0)이다. 그래서 if문을 뒤집었다.
        for (int height = _texture.height - 1; height >= 0; height--)
        {
            for (int width = 0; width < _texture.width; width++)
            {
                // boast
                if (null != m_texBoast && height < m_texBoast.height)
                {
                    // if문은 텍스쳐 사이즈가 차이가 나니까 인덱스 초과할까봐 해준거
                    if (width < m_texBoast.width && height < m_texBoast.height)
                    {
                        _texture.SetPixel(width, height, m_texBoast.GetPixel(width, height));
                    }
                }
                // 하단 프레임
                else if (height < frameSize)
                {
                    _texture.SetPixel(width, height, Color.white);
                }
                // 좌측 프레임
                else if (width < frameSize)
                {
                    _texture.SetPixel(width, height, Color.white);
                }
                // 우측 프레임
                else if (width > _texture.width - frameSize)
                {
                    _texture.SetPixel(width, height, Color.white);
                }
                // 상단 프레임
                else if (height > _texture.height - frameSize)
                {
                    _texture.SetPixel(width, height, Color.white);
                }
            }
        }
    }

    void OnEventClick(GameObject go)
    {
    }
}
