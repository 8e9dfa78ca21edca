/*
 * One package product in the pebble shop's scrolling list. Play fills the title, icon, price and
 * popularity or recommend badge from a shop table row, and keeps the product ID and panel
 * callback. The buy button starts a store purchase through SelleDorClientManager. When
 * AccountManager.Instance.ThisIsKoreaaaaa is true, the purchase first waits behind a
 * UIPopupPanelBuy confirmation. On success the MailBox menu is opened.
 */
using UnityEngine;

/// <summary>
/// 패키지 슈퍼볼 리스트.
/// </summary>
public class UIShopPackageSlot : MonoBehaviourObject
{
    public UILabel labelTitle;
    public UISprite spriteIcon;
    public UILabel labelPrice;

    public GameObject objectPopularity;
    public GameObject objectRecommend;
    public GameObject btnBuy;

    private System.Action<Mainmenu.MenuType> onStartPanel;
    private string m_productID;

    void Awake()
    {
        UIEventListener.Get(btnBuy).onClick = OnClickFunction;
    }

    public void Play(BaseCommon.BaseShop _baseShop, System.Action<Mainmenu.MenuType> _onStartPanel)
    {
        _gameObject.SetActive(true);

        // The title term is built from AssetID, e.g. AssetID pkg1 looks up Shop_pkg1; the same
        // AssetID names the icon sprite.
        labelTitle.text = I2.Loc.LocalizationManager.GetTermTranslation(string.Format("Shop_{0}", _baseShop.AssetID));
        spriteIcon.spriteName = _baseShop.AssetID;
        spriteIcon.MakePixelPerfect();
        labelPrice.text = I2.Loc.LocalizationManager.GetTermTranslationArgs("Shop_Price", _baseShop.Price);
        // AssetType is compared with UIShopPebble.ProductType, so 1 shows the popularity badge, 2
        // shows the recommend badge and 0 shows neither.
        objectPopularity.SetActive(_baseShop.AssetType == (int)UIShopPebble.ProductType.Popularity);
        objectRecommend.SetActive(_baseShop.AssetType == (int)UIShopPebble.ProductType.Recommend);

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
            // Both SelleDorClientManager callbacks are set just before the request, so whichever
            // slot sent the latest request receives the result.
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
    /// Only failures show a message here; success reaches OnPurchaseSuccess through the final
    /// success callback.
    /// </summary>
    private void OnResponseCallback(string notify)
    {
        if (SelleDorClientManager.Instance.ResponseCallbackFailed)
        {
            MessageBoxManager.Instance.PlayOkPopupI2("Shop_PurchaseFailure");
        }

    }

    private void OnPurchaseSuccess()
    {
        if (onStartPanel != null)
        {
            onStartPanel(Mainmenu.MenuType.MailBox);
        }
    }


    
}
