/*
 * Confirmation dialog for a batch sale: it shows an icon per item, the gold before and after, and
 * a stronger message when any item is rare.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Solleren.Eagle.Network;

public class ItemSellConfirmDialog : MonoBehaviour
{
	/// <summary>
	/// Items whose rarity is at or above this value switch the dialog to the rare-item message.
	/// </summary>
	const int RarityCheckValue = 3;

	[SerializeField] List<GameObject> iconList;
	[SerializeField] UILabel beforeLabel;
	[SerializeField] UILabel afterLabel;
	[SerializeField] UILabel checkMessage;

	public System.Action onOkButton;

	public void SetItemList(List<CharacterItemInfo> list)
	{
		// Icons are filled by index, so the list must not be longer than iconList; unused slots
		// keep their prefab state.
		for (int i = 0, max = list.Count; i < max; i++) {
			UpdateItemIcon(iconList[i], list[i]);
		}

		var hasRareItem = list.Any(i => i.GetItemData().rarity >= RarityCheckValue);
		if(hasRareItem) {
			checkMessage.text = TextManager.GetString("CLOSET_EXECUTION_MESSAGE_IN_THE_CASE_OF_RARE");
		}else {
			checkMessage.text = TextManager.GetString("CLOSET_SALE_CONFIRM_MESSAGE");
		}
	}

	public void SetSellPrice(int before, int after)
	{
		beforeLabel.text = before.ToString();
		afterLabel.text = after.ToString();
	}

	void UpdateItemIcon(GameObject icon, CharacterItemInfo item)
	{
		icon.SetActive(true);
		UISprite BackGround = icon.transform.FindChild("Elements Icon Bg").GetComponent<UISprite>();
		UISprite Star = icon.transform.FindChild("Elements Icon Rank").GetComponent<UISprite>();
		UITexture Image = icon.transform.FindChild("Elements Item Icon").GetComponent<UITexture>();
		BackGround.spriteName = item.GetIconBackgroundSpriteName();
		ImageLoader.LoadItemIcon(item.GetItemData().iconPath, Image);
		Star.spriteName = string.Format("Icon Rare{0}", item.GetItemData().rarity);
	}

	void OnYesClick()
	{
		// The callback runs before the dialog is destroyed, so the sale request is started first.
		if (onOkButton != null) onOkButton();
		NGUITools.Destroy(gameObject);
	}

	void OnNoClick()
	{
		NGUITools.Destroy(gameObject);
	}

	public void OnAndroidBackButton(AndroidBackListener listener) {
		// The Android back button acts as No and marks the event as handled.
		listener.EventReceived = true;
		OnNoClick();
	}
}
