/*
 * Shows one inventory item as a card and turns its sell and use buttons into confirmation dialogs.
 * SetItemInfo stores the item and fills the name, description, amount and icon. The button
 * handlers read that stored item, so SetItemInfo must run first. Each handler builds a
 * ShopConfirmDialog from the confirmDialog prefab and, when Yes is pressed, passes this card to
 * onSellRequest or onUseRequest. Whoever sets those callbacks does the actual selling or using.
 */
using UnityEngine;
using System;
using Solleren.Eagle.Network;

public class InventoryItemCard : MonoBehaviour {

  [SerializeField]
  private UILabel nameLabel;
  [SerializeField]
  private UILabel descriptionLabel;
  [SerializeField]
  private UILabel amountLabel;
  [SerializeField]
  private UITexture iconTexture;
  [SerializeField]
  private GameObject confirmDialog;

  public CharacterItemInfo ItemInfo {get; private set;}
  public Action<InventoryItemCard> onSellRequest;
  public Action<InventoryItemCard> onUseRequest;

  public void SetItemInfo(CharacterItemInfo info) {
    this.ItemInfo = info;

    ITEM_DATA _itemData = info.GetItemData();

    this.nameLabel.text = _itemData.name;
    this.descriptionLabel.text = _itemData.description;
    this.amountLabel.text = info.Amount.ToString();

    ImageLoader.LoadItemIcon(_itemData.iconPath, this.iconTexture);
  }

  private void OnSellButton() {
    GameObject _dialog = Eagle.UI.UIBehaviour.LoadChildUIFromPrefab(Eagle.UI.UIBehaviour.Find2DUiCamera(false), this.confirmDialog);
    ShopConfirmDialog _shopDialog = _dialog.GetComponent<ShopConfirmDialog>();
    _shopDialog.SetItemSellInfo(this.ItemInfo);
    // The callback fires only when the dialog's Yes is pressed, and if no listener is set,
    // confirming does nothing beyond closing the dialog.
    _shopDialog.onYesClick += () => {
      if (this.onSellRequest != null) { this.onSellRequest(this); }
    };
  }

  private void OnUseButton() {
    // Use is refused up front when stamina is already at its maximum, and a yes-only warning is
    // shown instead of the confirm dialog.
    if(WebAPIManager.GetInstance().CharacterInfo.IsStaminaMax()) {
      this.OpenWarningDialog(TextManager.GetString("ITEM_USE_STAMINA_IS_FULL"));
      return;
    }

    GameObject _dialog = Eagle.UI.UIBehaviour.LoadChildUIFromPrefab(Eagle.UI.UIBehaviour.Find2DUiCamera(false), this.confirmDialog);
    ShopConfirmDialog _shopDialog = _dialog.GetComponent<ShopConfirmDialog>();
    _shopDialog.SetItemUseInfo(this.ItemInfo);
    _shopDialog.onYesClick += () => {
      if (this.onUseRequest != null) { this.onUseRequest(this); }
    };
  }

  private void OpenWarningDialog(string message) {
    YesNoDialogPanel.CreateDialog(Eagle.UI.UIBehaviour.Find2DUiCamera(false), message, TextManager.GetString("ITEM_SHOP_USE_TITLE"), YesNoDialogPanel.DIALOG_TYPE.YES_ONLY);
  }
}
