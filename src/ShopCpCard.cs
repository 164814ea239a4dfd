/*
 * Shows one billing product on a card: SetItemInfo keeps it in Item and fills the price,
 * description and icon. The buy button passes this card to onBuyRequest, whose handler reads Item.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;
using Solleren.Eagle.Network;

public class ShopCpCard : MonoBehaviour
{  
    public System.Action<ShopCpCard> onBuyRequest;
    public MasterBillingInfo Item
    {
        get; private set;
    }
    
    [SerializeField] UILabel descriptionLabel;
    [SerializeField] UITexture iconTexture;
    [SerializeField] UILabel priceLabel;

    public void SetItemInfo(MasterBillingInfo item)
    {
        Item = item;
        priceLabel.text = item.StorePrice.ToString();
        // Regex.Unescape turns escape sequences stored in the description, such as \n, into the
        // real characters.
        descriptionLabel.text = Regex.Unescape(item.Description);
        ImageLoader.LoadItemIcon(item.IconPath, iconTexture);
    }

    void OnBuyButton()
    {
        if (onBuyRequest != null)
            onBuyRequest(this);
    }
}
