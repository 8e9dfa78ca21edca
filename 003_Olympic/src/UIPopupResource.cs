using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class UIPopupResource : MonoBehaviourObject
{
    bool m_clearCache;
    Dictionary<string, string> m_dictResourcePath = new Dictionary<string, string>();
    Dictionary<string, GameObject> m_dictPopupCache = new Dictionary<string, GameObject>();

    void Awake()
    {
        // 생성자 사용할까 했으나, 강의에서는 나만의 초기화 루틴을 호출시키기 위해서 이런 형식으로 하였음.
        RegisterPath();
    }

    public void Init()
    {
        RegisterPath();
    }

    public UIPopupPanel LoadResource(string _popupName)
    {
        UIPopupPanel ret = null;

        foreach (var item in m_dictResourcePath)
        {
            if (item.Key == _popupName)
            {
                ret = CreatePopupPanel(GetFullPath(item.Key));
                if (null == ret) ret = CreatePopupPanel(GetFullPathTutorial(item.Key));
                break;
            }
        }
        return ret;
    }

    public T LoadResource<T>()
        where T : UIPopupPanel
    {
        UIPopupPanel ret = null;

        string popupName = typeof(T).Name;

        foreach (var item in m_dictResourcePath)
        {
            if (item.Value == popupName)
            {
                ret = CreatePopupPanel(GetFullPath(item.Key));
                if (null == ret) ret = CreatePopupPanel(GetFullPathTutorial(item.Key));
                break;
            }
        }

        return ret as T;
    }

    public void ClearCache()
    {
        m_dictPopupCache.Clear();
        Resources.UnloadUnusedAssets();

        m_clearCache = false;
        CancelInvoke();
    }

    UIPopupPanel CreatePopupPanel(string _path)
    {
        GameObject prefab = null;
        m_dictPopupCache.TryGetValue(_path, out prefab); // 캐쉬된 것 검색
        if (null == prefab)
        {
            prefab = Resources.Load(_path) as GameObject;
            if (null != prefab) m_dictPopupCache.Add(_path, prefab);

			else
			{
				return null;
			}
        }

        GameObject popupObj = Utility.CreateObject(prefab); // 중요!
#if UNITY_EDITOR
        if(UnityEditor.AssetDatabase.GetAssetPath( prefab ).Length <= 0)
        {
            Debug.LogError(prefab + " Asset is not exsist!");
        }
#endif
        UIPopupPanel popupPanel = popupObj.GetComponent<UIPopupPanel>();

        if (null != popupPanel)
        {
            popupPanel._gameObject.name = prefab.name;
            popupPanel._gameObject.SetActive(false);
            return popupPanel;
        }

        if(m_clearCache == false)
        {
            Invoke("ClearCache", 1.0f);
            m_clearCache = true;
        }

        return null;
    }

    string GetFullPath(string _popupName)
    {
        return Path.Combine("UI/PrefabsNew/", _popupName);
    }

    string GetFullPathTutorial(string _popupName)
    {
        return Path.Combine("UI/PrefabsNew/Tutorial/", _popupName);
    }

    void RegisterPath()
    {
        m_dictResourcePath.Clear();

        AddResource("PanelTop", typeof(UIPopupPanelTopBar));
        AddResource("PanelNavi", typeof(UIPopupPanelNavi));
        AddResource("PanelWebView", typeof(UIPopupPanelWebView));
        AddResource("PanelPause", typeof(UIPopupPanelIngamePause));

        AddResource("PanelMedalAward", typeof(UIPopupPanelMedalAward));
        AddResource("PanelMedalRanking", typeof(UIPopupPanelMedalRanking));
        AddResource("PanelSelectSport", typeof(UIPopupPanelSelectSport));
        AddResource("PanelEquipSelect", typeof(UIPopupPanelEquipSelet));

        AddResource("PanelRankingChange", typeof(UIPopupPanelRankingChange));
        AddResource("PanelPopupLanguageSelect", typeof(UIPopupPanelLanguageSelect));
        AddResource("PanelHUDItemEffect", typeof(UIPopupPanelHUDItemEffect));

        AddResource("PanelLevelChange", typeof(UIPopupPanelLevelChange));

        AddResource("PanelMsgItem", typeof(UIPopupPanelPackagePopup));
        AddResource("PanelPopupCredits", typeof(UIPopupPanelCredits));
        AddResource("PanelMsgStamina", typeof(UIPopupPanelMsgStamina));

        AddResource("PanelHUDResult", typeof(UIPopupPanelHUDResult));
        AddResource("PanelHUDTournamentResult", typeof(UIPopupPanelHUDTournamentResult));
        AddResource("PanelHUDTournament", typeof(UIPopupPanelHUDTournament));
        AddResource("PanelHUDInOutro4P", typeof(UIPopupPanelHUDInOutro4P));

        AddResource("PanelHUDInOutro2P3D", typeof(UIPopupPanelHUDInOutro2P));
        AddResource("PanelHUDInOutro4P3D", typeof(UIPopupPanelHUDInOutro4P3D));

        AddResource("PanelHUDSkeet", typeof(UIPopupPanelSkeetHUD));
        AddResource("PanelHUDSkeetResult", typeof(UIPopupPanelSkeetHUDResult));
        AddResource("PanelHUDInOutroSkeet", typeof(UIPopupPanelSkeetHUDInOutro));
        AddResource("PanelHUDFootball", typeof(UIPopupPanelFootballHUD));
        AddResource("PanelHUDArchery", typeof(UIPopupPanelArcheryHUD));
        AddResource("PanelHUDArcheryResult", typeof(UIPopupPanelArcheryHUDResult));

        AddResource("PanelHUDFinish", typeof(UIPopupPanel));

        AddResource("PanelEyecatchSport3D", typeof(UIPopupPanelEyecatch));
		AddResource("PanelWelcome3D",typeof(UIPopupPanelWelcome));

        AddResource("PanelMsgBox", typeof(UIPopupPanelMessageBox));
        AddResource("PanelMsgBoxQuit", typeof(UIPopupPanelMsgBoxQuit));

        AddResource("PanelLoading", typeof(UIPopupPanel));
        AddResource("PanelSportsReady", typeof(UIPopupPanelSportsReady));
        AddResource("PanelPaymentSuccess", typeof(UIPopupPanelPaymentSuccess));

        AddResource("PanelTutorial_BasketBall3D", typeof(UIPopupPanel));
        AddResource("PanelTutorial_Skeet3D", typeof(UIPopupPanel));
        AddResource("PanelTutorial_Football3D", typeof(UIPopupPanel));
        AddResource("PanelTutorial_Tennis3D", typeof(UIPopupPanel));
        AddResource("PanelTutorial_Archery3D", typeof(UIPopupPanel));
        AddResource("PanelTutorial_TableTennis3D", typeof(UIPopupPanel));

        AddResource("PanelPopupNation", typeof(UIPopupPanelNationCurrent));
        AddResource("PanelPopupNationSelect", typeof(UIPopupPanelNationSelect));
        AddResource("PanelPopupAccountChange", typeof(UIPopupPanelAccountChange));
        AddResource("PanelPopupProfile", typeof(UIPopupPanelProfile));
        AddResource("PanelPopupProfileEdit", typeof(UIPopupPanelProfileEdit));
        AddResource("PanelPopupMsg", typeof(UIPopupPanelMsg));
        AddResource("PanelPopupImgSelect", typeof(UIPanelPopupProfileImgSelect));
        AddResource("PanelPopupLastRanking", typeof(UIPopupPanelLastRanking));
        AddResource("PanelReward", typeof(UIPanelPopupRewardCenter));
        AddResource("PanelPopupSendStamina", typeof(UIPanelPopupSendStamina));
        AddResource("PanelPopupCP", typeof(UIPopupPanelCrossPromotion));
        AddResource("PanelItemEquip", typeof(UIPanelPopupEquipItem));

        AddResource("PanelPopupReview", typeof(UIPanelPopupReview));
        
        AddResource("PanelPopupBuy", typeof(UIPopupPanelBuy));

        AddResource("DummyPanelIngameLevelSelect", typeof(UIPopupPanelIngameLevelSelect));
        AddResource("PanelTitle", typeof(UIPopupPanelTitle));
        AddResource("PanelShop", typeof(UIPopupPanelShop));
        AddResource("PanelMail", typeof(UIPopupPanelMailBox));

        AddResource("PanelPopupOption", typeof(UIPopupPanelOption));

        AddResource("PanelPopupWorldRanking", typeof(UIPopupPanelWorldRanking));
    }

    private void AddResource(string _popupName, System.Type _popupType)
    {
        if (false == m_dictResourcePath.ContainsKey(_popupName))
        {
            m_dictResourcePath.Add(_popupName, _popupType.Name);
        }
    }
}
