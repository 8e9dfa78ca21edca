/*
 * Title popup that hides its progress bar and login buttons on entry, shows the bar once entry
 * completes, and later swaps it for guest or SNS login buttons depending on account state. A
 * progress total is set first, then updated with a remaining count shown as done/total. A button
 * click picks the close callback for the chosen login path and closes the panel.
 */
using UnityEngine;

public class UIPopupPanelTitle : UIPopupPanel
{
    public GameObject BtnSNS;
    public GameObject BtnGuest;

    public UISlider sliderProgress;
    public UILabel labelPercent;

    int m_maxProgressCount;

    public System.Action onCompleteEvent;

    public System.Action onGuestLogin;
    public System.Action onSNSLogin;

    void Awake()
    {
        // Both buttons share one handler, which tells them apart by the clicked object.
        UIEventListener.Get(BtnSNS).onClick += this.OnClickFunction;
        UIEventListener.Get(BtnGuest).onClick += this.OnClickFunction;
    }

    protected override void OnIn(bool IsFirstCall)
    {
        sliderProgress.gameObject.SetActive(false);
        labelPercent.gameObject.SetActive(false);

        BtnSNS.SetActive(false);
        BtnGuest.SetActive(false);
        this.SetCompleteEvent(onCompleteEvent);
        this.SetCompleteEvent(ShowProgress);
    }

    public void ShowProgress()
    {
        sliderProgress.gameObject.SetActive(true);
        labelPercent.gameObject.SetActive(true);
    }

    public void ShowButton(bool isShow)
    {
        if (isShow == true)
        {
            sliderProgress.gameObject.SetActive(false);
            labelPercent.gameObject.SetActive(false);

            // Offline mode offers only the guest button.
            if (AccountManager.Instance.IsOfflineMode == true)            // 오프라인 모드로 접속
            {
                BtnGuest.SetActive(true);
                BtnSNS.SetActive(false);
            }
            else
            {
                bool isSNSLogin = AccountManager.Instance.IsLoggedIn;

                // 혹시 SNS 로그인이 되어있는데, 퍼블리셔 계정으로 로그인이 되어있지 않으면 로그아웃 시킵니다.
                if (FacebookManager.Instance.IsLoggedIn == true && AccountManager.Instance.IsFacebookLogin == false)
                {
                    // Forcing the local flag false lets the SNS button reappear after the forced
                    // logout.
                    isSNSLogin = false;
                    FacebookManager.Instance.CallFBLogout();
                }

                BtnGuest.SetActive(true);
                BtnSNS.SetActive(false == isSNSLogin && AccountManager.Instance.IsInitialized == true); // 로그인 안되어 있고 서버와 연결 되면 로그인 버튼 보이기
            }
        }
        else
        {
            sliderProgress.gameObject.SetActive(false);
            labelPercent.gameObject.SetActive(false);

            BtnGuest.SetActive(false);
            BtnSNS.SetActive(false);
        }
    }
    public void SetProgress(int maxProgressCount)
    {
        // Stores the total used as the divisor in SetProgressValue, so this must be called first.
        m_maxProgressCount = maxProgressCount;
        sliderProgress.value = 0;
        labelPercent.text = "0/" + m_maxProgressCount;
    }

    public void SetProgressValue(int currentCount)
    {
        // currentCount is the remaining count; with a total of 10 and 3 remaining the slider reads
        // 0.7 and the label "7/10".
        sliderProgress.value = ((float)(m_maxProgressCount - currentCount) / (float)m_maxProgressCount);
        labelPercent.text = (m_maxProgressCount - currentCount) + "/" + m_maxProgressCount;
    }

    void OnClickFunction(GameObject go)
    {
        if (go == BtnSNS)
        {
            // The chosen close callback decides which login flow runs after the panel's exit.
            this.onCloseEvent = onSNSLogin;

            Out();
        }
        else if (go == BtnGuest)
        {
            // Guest login goes through a local action that sets the guest callback and closes the
            // panel.
            System.Action responseGuestLogin = () =>
            {
                this.onCloseEvent = onGuestLogin;
                Out();
            };

            responseGuestLogin();
        }
    }
}
