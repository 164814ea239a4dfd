/*
 * A confirmation dialog for selling, buying or using an item. Exactly one of the three Set methods
 * fills the same before/after labels, with gold, CP or stamina and the item count or storage size.
 * The values are projections computed locally, and the dialog does not carry out the action
 * itself. Yes invokes onYesClick if it is set and then destroys the dialog; No and the Android
 * back button only destroy it.
 */
using UnityEngine;
using System;
using Solleren.Eagle.Network;

public class ShopConfirmDialog : MonoBehaviour {

  [SerializeField]
  private BoxCollider backScreen;
  [SerializeField]
  private UILabel beforeGoldLabel;
  [SerializeField]
  private UILabel afterGoldLabel;
  [SerializeField]
  private UILabel beforeAmountLabel;
  [SerializeField]
  private UILabel afterAmountLabel;
  [SerializeField]
  private UILabel messageLabel;
  [SerializeField]
  private UILabel titleLabel;
  [SerializeField]
  private GameObject tableRoot;
  [SerializeField]
  private UILabel topTitleLabel;
  [SerializeField]
  private UISprite topTitleIcon;
  [SerializeField]
  private UILabel yesButtonLabel;
  [SerializeField]
  private UILabel bottomTitleLabel;

  public Action onYesClick;

  public void SetItemSellInfo(CharacterItemInfo itemInfo) {
    int _currentGold = WebAPIManager.GetInstance().UserInfo.Gold;
    this.beforeGoldLabel.text = _currentGold.ToString();
    // Selling adds half the item's gold value using integer division, so an item worth 125 gold
    // adds 62.
    this.afterGoldLabel.text = (_currentGold + itemInfo.GetItemData().gold / 2).ToString();
    this.beforeAmountLabel.text = itemInfo.Amount.ToString();
    // The count shown after selling is one less than the current amount.
    int _afterAmount = itemInfo.Amount - 1;
    this.afterAmountLabel.text = _afterAmount.ToString();
    this.titleLabel.text = TextManager.GetString("ITEM_SHOP_SELL_TITLE");
    this.messageLabel.text = TextManager.Format("ITEM_SHOP_SELL_MESSAGE", itemInfo.GetItemData().name);
    this.yesButtonLabel.text = TextManager.GetString("ITEM_SHOP_SELL_BUTTON");
    this.topTitleLabel.gameObject.SetActive(false);
    this.topTitleIcon.gameObject.SetActive(true);
    this.topTitleIcon.spriteName = "Gold";
  }

  public void SetShopLineupInfo(ITEM_LINEUP_DATA data, CharacterItemInfo inventoryItem) {
    ITEM_DATA _itemData = MasterDataManager.Instance.GetItemData(data.master_item_code);

    int _currentCP = WebAPIManager.GetInstance().UserInfo.Cp;
    // A null inventory item is treated as zero held.
    int _inventoryItemAmount = (inventoryItem == null) ? 0 : inventoryItem.Amount;

    this.beforeGoldLabel.text = _currentCP.ToString();
    // The gold labels show CP here; for example, 500 CP and a price of 120 show 500 and then 380.
    this.afterGoldLabel.text = (_currentCP - data.cp).ToString();

    // A storage-extension lineup shows storage capacity growing by data.amount instead of the item
    // count.
    if (_itemData.resultType == (int)RESULT_TYPE.BUYABLE_STORAGE) {
      this.titleLabel.text = TextManager.GetString("ITEM_SHOP_BUY_TITLE_STORAGE_EXTENSION");
      this.messageLabel.text = TextManager.Format("ITEM_SHOP_BUY_MESSAGE_STORAGE_EXTENSION", data.cp, data.amount);
      this.yesButtonLabel.text = TextManager.GetString("ITEM_SHOP_BUY_BUTTON_STORAGE_EXTENSION");

      int _maxStorage = WebAPIManager.GetInstance().CharacterInfo.MaxStorage;
      this.beforeAmountLabel.text = _maxStorage.ToString();
      this.afterAmountLabel.text = (_maxStorage + data.amount).ToString();
      this.bottomTitleLabel.text = TextManager.GetString("ITEM_SHOP_BUY_NUM_STORAGE_EXTENSION");
    } else {
      this.titleLabel.text = TextManager.GetString("ITEM_SHOP_BUY_TITLE");
      this.messageLabel.text = TextManager.Format("ITEM_SHOP_BUY_MESSAGE", data.name, data.cp);
      this.yesButtonLabel.text = TextManager.GetString("ITEM_SHOP_BUY_BUTTON");

      this.beforeAmountLabel.text = _inventoryItemAmount.ToString();
      this.afterAmountLabel.text = (_inventoryItemAmount + data.amount).ToString();
    }

    this.topTitleLabel.gameObject.SetActive(false);
    this.topTitleIcon.gameObject.SetActive(true);
    this.topTitleIcon.spriteName = "CP_S";
  }

  public void SetItemUseInfo(CharacterItemInfo itemInfo) {
    // Only the two stamina restore types fill the body; NO_EFFECT and any other type leave those
    // labels unchanged.
    RESULT_TYPE _resultType = (RESULT_TYPE)itemInfo.GetItemData().resultType;
    switch (_resultType) {
      case RESULT_TYPE.NO_EFFECT: {
        break;
      }
      case RESULT_TYPE.RESTORE_STAMINA:
      case RESULT_TYPE.RESTORE_STAMINA_PERCENT:
      {
        this.SetItemUseInfoAbountStaminaPotion(itemInfo);
        break;
      }
    }

    // Use mode shows the top title label instead of the currency icon.
    this.topTitleLabel.gameObject.SetActive(true);
    this.topTitleIcon.gameObject.SetActive(false);
  }

  private void SetItemUseInfoAbountStaminaPotion(CharacterItemInfo itemInfo) {
    int _maxStamina = WebAPIManager.GetInstance().CharacterInfo.MaxStamina;
    int _currentStamina = WebAPIManager.GetInstance().CharacterInfo.ExpectedStamina;
    int _afterStamina = 0;
    // A flat restore adds resultValue, while a percent restore adds that share of max stamina,
    // truncated. For example, max 120 with a value of 25 adds 30.
    if (itemInfo.GetItemData().resultType == (int)RESULT_TYPE.RESTORE_STAMINA) {
      _afterStamina = _currentStamina + itemInfo.GetItemData().resultValue;
    } else {
      _afterStamina = _currentStamina + (int)(_maxStamina * (itemInfo.GetItemData().resultValue / 100.0f));
    }
    // The result is capped at max stamina, so 100 plus 30 shows 120 when the maximum is 120.
    if (_afterStamina > _maxStamina) {
      _afterStamina = _maxStamina;
    }

    // The stamina values reuse the gold labels.
    this.beforeGoldLabel.text = _currentStamina.ToString();
    this.afterGoldLabel.text = _afterStamina.ToString();
    this.beforeAmountLabel.text = itemInfo.Amount.ToString();
    int _afterAmount = itemInfo.Amount - 1;
    this.afterAmountLabel.text = _afterAmount.ToString();
    this.titleLabel.text = TextManager.GetString("ITEM_SHOP_USE_TITLE");
    this.messageLabel.text = TextManager.Format("ITEM_SHOP_USE_MESSAGE", itemInfo.GetItemData().name);
    this.yesButtonLabel.text = TextManager.GetString("ITEM_SHOP_USE_BUTTON");
    this.topTitleLabel.text = TextManager.GetString("ITEM_SHOP_STAMINA_LABEL");
  }

  private void OnYesClick() {
    if (this.onYesClick != null) {
      this.onYesClick();
    }

    // The callback runs before the dialog is destroyed.
    NGUITools.Destroy(this.gameObject);
  }

  private void OnNoClick() {
    NGUITools.Destroy(this.gameObject);
  }

  public void OnAndroidBackButton(AndroidBackListener listener) {
    // Marks the back event as handled, then closes the dialog the same way as No.
    listener.EventReceived = true;
    this.OnNoClick();
  }
}
