/*
 * Shows one item-shop lineup entry and sends its purchase through a confirmation dialog.
 * SetItemLineupInfo stores the lineup data, hides the bonus balloon and calls UpdateInfo, which
 * finds the item's master data and fills the name, description, CP price and icon. The buy button
 * opens a dialog, and onBuyRequest is raised only when the dialog's Yes is clicked.
 */
using System;
using UnityEngine;
using Eagle.UI;
using Solleren.Eagle.Network;

public class ShopItemCard : MonoBehaviour
{
    public System.Action<ShopItemCard> onBuyRequest;

    public ITEM_LINEUP_DATA data { get; private set; }

    public CharacterItemInfo inventoryItem { get; set; }

    [SerializeField] GameObject bonusBaloonRoot;
    [SerializeField] UILabel nameLabel;
    [SerializeField] UILabel descriptionLabel;
    [SerializeField] UITexture iconTexture;
    [SerializeField] UILabel priceLabel;

    [SerializeField] GameObject confirmDialog;
    [SerializeField] UIImageButton button;

    public void SetItemLineupInfo(ITEM_LINEUP_DATA data, CharacterItemInfo inventoryItem)
    {
        this.data = data;
        bonusBaloonRoot.SetActive(false);

        UpdateInfo(inventoryItem);
    }

    public void UpdateInfo(CharacterItemInfo inventoryItem)
    {
        ITEM_DATA itemData = MasterDataManager.Instance.GetItemData(data.master_item_code);

        // Without master data for the item code, the method returns before storing inventoryItem
        // or changing any label, so the card keeps what it showed before.
        if (itemData == null)
            return;

        this.inventoryItem = inventoryItem;

        nameLabel.text = data.name;
        // The description is reset here before the storage text is appended, so repeated
        // UpdateInfo calls do not stack that text.
        descriptionLabel.text = data.description;
        if (itemData.resultType == (int)ItemType.BUYABLE_STORAGE)
        {
            int buyableStorage = WebAPIManager.GetInstance().CharacterInfo.BuyableStorage;
            // 必要な購入回数の算出
            int purchaseTimes = (int)Math.Ceiling(((float)buyableStorage / (float)data.amount));
            if (buyableStorage > 0)
            {
                descriptionLabel.text += TextManager.Format("ITEM_SHOP_STORAGE_EXTENSION_DESCRIPTION", purchaseTimes);
            }
            else
            {
                descriptionLabel.text += TextManager.Format("ITEM_SHOP_STORAGE_EXTENSION_CANT_BUY_DESCRIPTION", purchaseTimes);
                button.isEnabled = false;
            }

        }
        priceLabel.text = data.cp.ToString();

        ImageLoader.LoadItemIcon(itemData.iconPath, iconTexture);
    }

    void OnBuyButton()
    {
        GameObject dialog = UIBehaviour.LoadChildUIFromPrefab(UIBehaviour.Find2DUiCamera(false), confirmDialog);
        ShopConfirmDialog script = dialog.GetComponent<ShopConfirmDialog>();
        script.SetShopLineupInfo(data, inventoryItem);
        script.onYesClick += () => {
            if (onBuyRequest != null)
                onBuyRequest(this);
        };
    }


}
