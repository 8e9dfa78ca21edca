using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour {
    public delegate void delegateShowFinished ();
    public delegate void delegateShowSkipped ();
    public delegate void delegateShowFailed ();
    private const string strAppID = "YOUR_UNITY_ADS_GAME_ID";
    private const string strZoneID = "rewardedVideoZone";
    public delegateShowFinished ShowFinished;
    public delegateShowFailed ShowFailed;
    public delegateShowSkipped ShowSkipped;
    private static UnityAdsManager _instance = null;

    public static UnityAdsManager Instance
    {
        get
        {

            if ( null == _instance ) { // Search in existing object.
                _instance = FindObjectOfType(typeof(UnityAdsManager)) as UnityAdsManager;
                // Create new object if not found.
                if (_instance == null)
                {
                    GameObject obj = new GameObject("UnityAdsManager");
                    _instance = obj.AddComponent<UnityAdsManager>();
                }
             }

            return _instance;
        }
    }

    public ShowOptions m_ShowOptions = new ShowOptions();

    void Awake ()
    {
        gameObject.name = "UnityAdsManager";
        UnityAdsManager._instance = this;
        DontDestroyOnLoad ( this );
    }

    public void Init ()
    {
        if ( Advertisement.isSupported )
        {
            bool bTestMode = false;
            Advertisement.Initialize ( strAppID, bTestMode );

            m_ShowOptions.resultCallback = ShowAdsResult;
        }
    }

    public bool IsReady ()
    {
        return Advertisement.IsReady ( strZoneID );
    }

    public void ShowAds ()
    {
        if ( Advertisement.IsReady ( strZoneID ) )
        {
            Advertisement.Show ( strZoneID, m_ShowOptions );
        }
        else
        {
            if (null != ShowFailed)
            {
                ShowFailed();
            }

        }
    }

    void ShowAdsResult ( ShowResult eShowResult )
    {
        switch(eShowResult)
        {
            case ShowResult.Failed:
                if (null != ShowFailed)
                {
                    ShowFailed();
                }
                break;

            case ShowResult.Skipped:
                if (null != ShowSkipped)
                {
                    ShowSkipped();
                }
                break;

            case ShowResult.Finished:
                if (null != ShowFinished)
                {
                    ShowFinished();
                }
                break;
        }
    }



}
