/*
 * Stamina shop tab. Play fills the slots array from the shop table's stamina list, hides slots
 * beyond its length, and keeps the reward-center callback. The request button opens the
 * send-stamina popup when the account is on an SNS platform. Otherwise it starts a Facebook login
 * whose callback goes back to the main menu. The advertisement button calls the reward-center
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Olympic.Common;
using I2.Loc;
using System;

/// <summary>
/// 스테미너 구매 탭.
/// </summary>
public class UIShopStamina : MonoBehaviourObject
{
    private const int STAMINA_MAX_COUNT = 5;

    public GameObject btnRequest;
    public GameObject btnAdbertisement;

    public UIShopStaminaSlot[] slots;

    private Action onOpenRewardCenter;

    void Awake()
    {
        // btnRequest may be left unassigned; it is wired only when present.
        if (btnRequest != null)
        {
            UIEventListener.Get(btnRequest).onClick = OnClickFunction;
        }

        UIEventListener.Get(btnAdbertisement).onClick = OnClickFunction;
    }

    public void Play(System.Action _onOpenRewardCenter, System.Action<Mainmenu.MenuType> _onStartPanel)
    {
        _gameObject.SetActive(true);

        var shopTable = TableManager.Instance.ShopTable;
        List<BaseCommon.BaseShop> staminaList = shopTable.GetStaminaList();

        for (int i = 0; i < slots.Length; ++i)
        {
            if (i < staminaList.Count)
            {
                // Each slot receives _onStartPanel, while this tab itself keeps only the
                // reward-center callback.
                slots[i].Play(staminaList[i], _onStartPanel);
            }
            else
            {
                slots[i].gameObject.SetActive(false);
            }
        }

        onOpenRewardCenter = _onOpenRewardCenter;
    }

    public void Stop()
    {
        _gameObject.SetActive(false);
    }

    void OnClickFunction(GameObject go)
    {
        if (btnRequest == go)
        {
            System.Action OnNext = () =>
            {
                if (AccountManager.Instance.IsPlatformSNS == true)
                {
                    // The send-stamina popup opens with PopupAttribute.BackOut in eSendRequest
                    // mode.
                    var popup = UIPopupPanelManager.PlayPopup<UIPanelPopupSendStamina>(PopupAttribute.BackOut);
                    popup.Play(eRequestMode.eSendRequest);
                }
                else
                {
                    // The callback given to LoginFacebook sends the game back to the main menu.
                    LoginManager.Instance.LoginFacebook(() =>
                    {
                        SceneManager.Instance.GoMainMenu();
                    });
                }
            };

            OnNext();
        }
        else if (btnAdbertisement == go)
        {
            // Does nothing if Play has not supplied a reward-center callback.
            if (null != onOpenRewardCenter)
            {
                onOpenRewardCenter();
            }
        }
    }
}
