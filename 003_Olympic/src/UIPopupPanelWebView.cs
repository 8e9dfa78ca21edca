using UnityEngine;

public class UIPopupPanelWebView : UIPopupPanel
{
    static int topBarHeight = 72;
    static int webViewTopTerm = 64;
    static int exitBtnHeight = 50;
    static int exitBtnTerm = 7;
    static int homeBtnHeight = 50;
    static int homeBtnTerm = 7;
    public static float startDelayTime = 0.25f;
    public static float stopDelayTime = 0.5f;


    WebViewObject webViewObject;

    string m_url;
    
    float m_playTime;
    bool m_isPlayPopup;
    bool m_isPlayWebView;

    public GUIStyle exitGuiStyle = new GUIStyle();
    public GUIStyle homeGuiStyle = new GUIStyle();
    public Texture2D texTopbar;
    public AudioClip audioCancel;



    public bool IsPlaying { get { return m_isPlayPopup; } }

    void OnGUI()
    {
        if (IsPlaying == false)
        {
            return;
        }

        int screenWidth = Screen.width;
        int screenHeight = Screen.height;

        GUI.DrawTexture(new Rect(0f, 0f, screenWidth, topBarHeight), texTopbar);

        if (GUI.Button(new Rect(screenWidth - exitBtnHeight - exitBtnTerm, exitBtnTerm, exitBtnHeight, exitBtnHeight), string.Empty, exitGuiStyle))
        {
            AudioManager.Instance.PlayAudioClip(audioCancel);
            Stop();
        }
    }

    protected override void OnUpdate()
    {
        if (m_isPlayPopup == true && m_isPlayWebView == false)
        {
            if (m_playTime + startDelayTime < TimeHelper.time)
            {
                PlayWebView();
            }
        }

        if (InputHelper.IsPressedBackButton)
        {
            Stop();
        }
    }

    protected override void OnIn(bool isFirstCall)
    {
        if (isFirstCall)
        {
            Resize();
            Play();
        }
    }

    public const float DEFAULT_SCREEN_HEIGHT = 960f;        // UI에서 설정한 기준 높이

    static bool s_resized = false;
    // 원본
    // exitBtnHeight = 50
    // exitBtnTerm = 7
    // homeBtnHeight = 50
    // homeBtnTerm = 7
    // topBarHeight = 72
    // webViewTopTerm = 64
    // 720p c : 0.75
    // 540p c : 0.5625 / 2
    // 270p c : 0.28125 / 4
    void Resize()
    {
        if (s_resized == true)
        {
            return;
        }

        int screenHeight = Screen.height;
        float scale = screenHeight / DEFAULT_SCREEN_HEIGHT;

        topBarHeight = Mathf.Max((int)(topBarHeight * scale), topBarHeight / 2);
        webViewTopTerm = Mathf.Max((int)(webViewTopTerm * scale), webViewTopTerm / 2);
        exitBtnHeight = Mathf.Max((int)(exitBtnHeight * scale), exitBtnHeight / 2);
        exitBtnTerm = Mathf.Max((int)(exitBtnTerm * scale), exitBtnTerm / 2);
        homeBtnHeight = Mathf.Max((int)(homeBtnHeight * scale), homeBtnHeight / 2);
        homeBtnTerm = Mathf.Max((int)(homeBtnTerm * scale), homeBtnTerm / 2);

        s_resized = true;
    }

    void Play()
    {
        m_isPlayPopup = true;
        m_isPlayWebView = false;
        m_playTime = TimeHelper.time;
    }

    // 딜레이 후 웹뷰 screen 설정
	void PlayWebView()
    {
        if(CommonDefine.GetPlatform() != Olympic.Common.eStore.None)
        {
            webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
            webViewObject.Init(
                cb: (msg) =>
                {
                    if (msg.Contains("/close"))
                    {
                        webViewObject.SetVisibility(false);
                        webViewObject.ClearView();
                    }
                });

            webViewObject.SetMargins(0, webViewTopTerm, 0, 0);
            webViewObject.SetVisibility(true);

#if !UNITY_WEBPLAYER
            switch (Application.platform)
            {
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXWebPlayer:
                case RuntimePlatform.WindowsWebPlayer:
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.Android:
                    webViewObject.LoadURL(m_url);
                    break;
            }
#else
        UnityEngine.Debug.Log(string.Format("RuntimePlatform : {0}", Application.platform));
#endif
        }
        m_isPlayWebView = true;
    }

    void Stop()
    {
        if (IsPlaying == false || m_playTime + stopDelayTime > TimeHelper.time)
        {
            return;
        }

        m_isPlayWebView = false;
        m_isPlayPopup = false;
        if(null != webViewObject)
        {
            Destroy(webViewObject);
        }
        UIPopupPanelManager.Stop(this);
    }

    public void SetUrl(string url)
    {
        m_url = url;
    }
}
