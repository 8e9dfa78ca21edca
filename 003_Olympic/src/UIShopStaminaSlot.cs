/*
 * One stamina product bought with a server request. Play shows the translated item type and
 * amount, the icon and a grouped price, and keeps the shop ID. A buy click asks for confirmation,
 * then sends RequestShopPurchase. The reply shows a payment-success popup or a failure message,
 * depending on the notify result.
 */
using UnityEngine;
using Olympic.Common;
using GarmeLia.Common;

/// <summary>
/// 스테미널 구매 슬롯.
/// </summary>
public class UIShopStaminaSlot : MonoBehaviourObject
{
    public enum Type
    {
        None = -1,
        Request,
        Advertisement,
        Buy,
        Count
    }

    public UILabel labelTitle;
    public UISprite spriteIcon;
    public UILabel labelPrice;

    public GameObject btnBuy;
    public AudioClip audioBuy;

    private System.Action<Mainmenu.MenuType> onStartPanel;
    private int shopID;

    void Awake()
    {
        if (btnBuy != null)
        {
            UIEventListener.Get(btnBuy).onClick += OnClickFunction;
        }
    }

    public void Play(BaseCommon.BaseShop _baseShop, System.Action<Mainmenu.MenuType> _onStartPanel)
    {
        string itemTypeMessage = I2.Loc.LocalizationManager.GetTermTranslation(((eItemType)_baseShop.ItemType).ToString());
        labelTitle.text = string.Format("{0} {1}", itemTypeMessage, _baseShop.Amount);
        spriteIcon.spriteName = _baseShop.AssetID;
        // "#,###" groups thousands, e.g. 1500 shows as "1,500"; a price of 0 shows as an empty
        // string, because the format has no required digit.
        labelPrice.text = _baseShop.Price.ToString("#,###");

        shopID = _baseShop.ShopID;
        onStartPanel = _onStartPanel;
    }

    void OnClickFunction(GameObject go)
    {
        if (btnBuy == go)
        {
            System.Action OnNext = () =>
            {
                // PacketManager holds one ResponseCallback, so it is set right before the request
                // to send the reply here.
                PacketManager.Instance.ResponseCallback = OnShopPurchaseStamina;
                PacketManager.Instance.RequestShopPurchase(shopID);
            };

            // Cancel passes null, so declining sends nothing.
            MessageBoxManager.Instance.PlayOkCancelPopupI2("Shop_Stamina_BuyMessage", OnNext, null);
        }
    }

    /// <summary>
    /// notify.Result alone chooses between the success popup and the "Fail" message.
    /// </summary>
    private void OnShopPurchaseStamina(BaseNotify notify)
    {
        if (notify.Result == true)
        {
            UIPopupPanelManager.PlayPopup<UIPopupPanelPaymentSuccess>(PopupAttribute.None);
        }
        else
        {
            MessageBoxManager.Instance.PlayOkPopup(I2.Loc.LocalizationManager.GetTermTranslation("Fail"));
        }
    }

    void OnStartPanel()
    {
        if (onStartPanel != null)
        {
            onStartPanel(Mainmenu.MenuType.MailBox);
        }
    }
}
