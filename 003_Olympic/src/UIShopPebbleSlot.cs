/*
 * One fixed pebble product button. Play shows the translated item type with the amount, the icon,
 * the price, popularity or recommend badges and a double-event marker, then keeps the product ID
 * and panel callback. Buying goes through SelleDorClientManager. When ThisIsKoreaaaaa is true, the
 * purchase first waits behind a UIPopupPanelBuy confirmation. Success opens the MailBox menu.
 */
using UnityEngine;

/// <summary>
/// 조약돌 슬롯.
/// </summary>
public class UIShopPebbleSlot : MonoBehaviourObject
{
    public UILabel labelTitle;
    public UISprite spriteIcon;
    public UILabel labelPrice;

    public GameObject objectPopularity;
    public GameObject objectRecommend;
    public GameObject objectDoubleEvent;

    public GameObject btnBuy;

    private System.Action<Mainmenu.MenuType> onStartPanel;
    private string m_productID;

    void Awake()
    {
        UIEventListener.Get(btnBuy).onClick += OnClickFunction;
    }

    public void Play(BaseCommon.BaseShop _baseShop, System.Action<Mainmenu.MenuType> _onStartPanel)
    {
        _gameObject.SetActive(true);

        // The eItemType member name of ItemType is used as the translation term; the title is that
        // text, a space and Amount, e.g. an Amount of 100 ends in " 100".
        string itemTypeMessage = I2.Loc.LocalizationManager.GetTermTranslation(((Olympic.Common.eItemType)_baseShop.ItemType).ToString());
        labelTitle.text = string.Format("{0} {1}", itemTypeMessage, _baseShop.Amount);
        spriteIcon.spriteName = _baseShop.AssetID;
        labelPrice.text = I2.Loc.LocalizationManager.GetTermTranslationArgs("Shop_Price", _baseShop.Price);
        // AssetType 1 shows the popularity badge, 2 the recommend badge, and any other value
        // neither.
        objectPopularity.SetActive(_baseShop.AssetType == (int)UIShopPebble.ProductType.Popularity);
        objectRecommend.SetActive(_baseShop.AssetType == (int)UIShopPebble.ProductType.Recommend);
        // The double-event marker ignores the product and follows the account-wide flag.
        objectDoubleEvent.SetActive(AccountManager.Instance.IsDoubleEvent);

        m_productID = _baseShop.ProductID;
        onStartPanel = _onStartPanel;
    }

    public void Stop()
    {
        _gameObject.SetActive(false);
    }

    void OnClickFunction(GameObject go)
    {
        if (btnBuy == go)
        {
            // The callbacks are set right before the request, so the slot that sent the latest
            // request receives the result.
            System.Action OnNext = () =>
            {
                SelleDorClientManager.Instance.FinalSuccessCallbackDelegate = OnPurchaseSuccess;
                SelleDorClientManager.Instance.ResponseCallbackDelegate = OnResponseCallback;
                SelleDorClientManager.Instance.RequestPurchase(m_productID);
            };

            if (AccountManager.Instance.ThisIsKoreaaaaa == true)
            {
                UIPopupPanelBuy popup = UIPopupPanelManager.PlayPopup<UIPopupPanelBuy>(PopupAttribute.None);
                popup.Settings(labelPrice.text, spriteIcon.spriteName, OnNext);
            }
            else
                OnNext();
        }
    }

    /// <summary>
    /// Only failures show a message; success arrives through OnPurchaseSuccess instead.
    /// </summary>
    private void OnResponseCallback(string notify)
    {
        if (SelleDorClientManager.Instance.ResponseCallbackFailed)
        {
            MessageBoxManager.Instance.PlayOkPopupI2("Shop_PurchaseFailure");
        }

    }

    /// <summary>
    /// A completed purchase sends the player to the MailBox menu.
    /// </summary>
    private void OnPurchaseSuccess()
    {
        if(onStartPanel != null)
        {
            onStartPanel(Mainmenu.MenuType.MailBox);
        }
    }
}
