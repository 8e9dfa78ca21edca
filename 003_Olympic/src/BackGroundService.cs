/*
 * Schedules local push reminders when the app is paused or quits, and sends the player back to the
 * title when they return after staying away too long. Awake creates a cooldown stored under
 * BGS_KEY. Each pause restarts that cooldown, and each resume checks it. Background and Return
 * both call ClearPush before anything else. Pause handling is skipped in the editor and on the
 * splash and title scenes.
 */
using UnityEngine;
using System;
using I2.Loc;
using Olympic.Common;

public class BackGroundService : MonoBehaviour
{
    /// <summary>
    /// 배경 서비스 키
    /// </summary>
    private const string BGS_KEY = "BACK_GROUND_SERVICE";
    /// <summary>
    /// 백그라운드서비스 시간 (일양력(min) * 85% * 60초)
    /// </summary>
    private const int max_background_time = 1200;
    /// <summary>
    /// Null in the editor, because Awake creates it only outside the editor. Background and Return
    /// check for null and then skip the timer work.
    /// </summary>
    PlayerPrefsCooltime m_cooltime;

    /// <summary>
    /// 푸시 아이디
    /// </summary>
    enum PushID
    {
        /// <summary>
        /// The numeric values are passed to PlayPush as notification ids, which keeps the reward
        /// center and stamina reminders distinct.
        /// </summary>
        None = -1,
        MaxStamina,
        PlayRewardCenter,

        Count
    }

    private void Awake()
    {
        if (!UnityEngine.Application.isEditor)
        {
            m_cooltime = new PlayerPrefsCooltime(BGS_KEY);
            m_cooltime.Settings(max_background_time);
        }

        ClearPush();

        // Keeps this component alive across scene loads, so pause and quit callbacks still arrive
        // after the splash and title scenes.
        DontDestroyOnLoad(gameObject);
    }

    void OnApplicationPause(bool isPause)
    {
        // Pausing on these scenes neither schedules reminders nor restarts the timer.
        if(SceneManager.Instance.CurrentScene == SceneManager.Scene.Splash
            || SceneManager.Instance.CurrentScene == SceneManager.Scene.Title
            || UnityEngine.Application.isEditor 
            )
        {
            return;
        }

        if (isPause)
        {
            Background();
        }
        else
        {
            Return();
        }
    }

    void OnApplicationQuit()
    {
        if (!UnityEngine.Application.isEditor)
        {
            // Quitting schedules the same reminders as pausing, but without the scene check.
            Background();
        }
    }

    /// <summary>
    /// 백그라운드 상태
    /// </summary>
    void Background()
    {
        ClearPush();

        // 백그라운드 서비스 시간 초기화
        if (m_cooltime != null)
        {
            // Restarts the background timer that Return checks before sending the player to the
            // title, whether or not reminders are scheduled.
            m_cooltime.Settings(max_background_time);
        }

        // Outside the advertise term nothing is scheduled, but the timer has already been
        // restarted above.
        if(!SelleDorClientManager.Instance.IsAdvertiseTerm)
        {
            return;
        }
        
        if (!SelleDorClientManager.Instance.IsAdvertiseNightTerm)
        {
            DateTime dateTime = DateTime.Now;
            // Without the night term, reminders go out only when the local hour is 8 through 21.
            // At 21:59 the hour is 21 and passes; at 22:00 or 07:59 this returns.
            if (dateTime.Hour < 8 || 21 < dateTime.Hour)
            {
                return;
            }
        }

        // 운영하기로 했다 - 리워드 센터 체크
        if (!AccountManager.Instance.RewardCenter.IsEndCooltime)
        {
            string msg = LocalizationManager.GetTermTranslation("Push_RewardCenter");
            PlayPush((float)AccountManager.Instance.RewardCenter.RemainTime, msg, (int)PushID.PlayRewardCenter);
        }
        
        // 스태미나 풀충전 시간
        int needCount = AccountManager.Instance.StaminaData.MaxStamina - (AccountManager.Instance.StaminaData.CurrentStamina + 1);
        // Time to full stamina is the running recovery timer, which finishes one point, plus a
        // full recovery period for each remaining point. With max 10, current 7, 30 left and 300
        // per point: needCount = 2 and maxTime = 30 + 600 = 630.
        float maxTime = AccountManager.Instance.StaminaData.StaminaRemainTime + (needCount * AccountManager.Instance.StaminaData.StaminaRecoveryTime);
        // A non-positive total schedules nothing.
        if (maxTime > 0)
        {
            string msg = LocalizationManager.GetTermTranslation("Push_MaxStamina");
            PlayPush(maxTime, msg, (int)PushID.MaxStamina);
        }
    }

    void Return()
    {
        ClearPush();

        // 백그라운드에서 복귀했을 때 백그라운드 시간이 초과했다면 홈화면으로
        if (m_cooltime != null && m_cooltime.IsEndCooltime)
        {
            // Happens only after a pause that outlasted the timer. In the editor m_cooltime is
            // null, so this is never reached.
            SceneManager.Instance.GoTitle();
        }
    }

    /// <summary>
    /// 푸시 알림 취소
    /// </summary>
    void ClearPush()
    {
        switch(CommonDefine.GetPlatform())
        {
            case eStore.Android:
                {
                    AlarmControl.CancelLocalNotification();
                }
                break;
            case eStore.IOS:
                {
                    if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                      
                    }
                }
                break;
        }
    }

    void PlayPush(float remainTime, string message, int id)
    {
        string title = LocalizationManager.GetTermTranslation("GameTitle");
        
        switch(CommonDefine.GetPlatform())
        {
            case eStore.Android:
                {
                    if(!string.IsNullOrEmpty(message.Trim()))
                    { 

                        // Blank messages are not sent, and remainTime is truncated to a whole
                        // number when passed to the alarm.
                        AlarmControl.LocalNotification( (int)remainTime, title, message, id);
                    }
                }
                break;
            case eStore.IOS:
                {
                    if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                    }
                }
                break;
        }
    }

}
