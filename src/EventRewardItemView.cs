/*
 * Fills one reward slot from a reward name looked up in the master RewardTable: background sprite,
 * icon, optional name-and-amount label, the item-detail dialog data, and a long-press effect that
 * is active only for equipment. The three-argument overload also sets a point label and toggles
 * the clear stamp against the player's current points. Optional fields (item label, amount, point
 * label, stamp, long press) are null-checked and may be left unassigned, while itemBg and itemIcon
 * are used without checks.
 */
using UnityEngine;
using Solleren.Eagle.Network;

public class EventRewardItemView : MonoBehaviour
{
	[SerializeField] private UISprite itemBg;
	[SerializeField] private UITexture itemIcon;
	[SerializeField] private UILabel itemLabel;
	[SerializeField] private GameObject clearStamp;
	[SerializeField] private UILabel pointLabel;
	[SerializeField] private UILabel amount;
	[SerializeField] private InstantiateLongPressEffect longPress;

	public void SetReward(string rewardName)
	{
		REWARD_DATA reward_data = MasterDataManager.Instance.Get<RewardTable>().Get(rewardName);
		ITEM_DATA item_data = reward_data.GetItemData();

		itemIcon.GetComponent<InstantiateItemDetailDialog>().SetItemData(item_data, reward_data.initial_skill_level);

		SetItem(item_data, reward_data.amount);
		SetLongPressEffect(item_data.IsEquipment);

		if (amount != null) {
			amount.text = reward_data.amount.ToString();
		}
	}

	public void SetReward(string rewardName, int rewardPoint, int currentPoint)
	{
		SetReward(rewardName);
		SetPointLabel(rewardPoint);
		ShowStamp(currentPoint, rewardPoint);
	}
	
	private void SetItem(ITEM_DATA item, int amount)
	{
		itemBg.spriteName = CharacterItemInfo.GetIconBackgroundSpriteName(item, false);
		ImageLoader.LoadItemIcon(item.iconPath, itemIcon);

		if (itemLabel != null) {
			itemLabel.text = string.Format(TextManager.GetString ("EVENT_REWARD_ITEM_LABEL"), item.name, amount);
		}
	}
	
	private void SetPointLabel(int rewardPoint)
	{
		if (pointLabel != null) {
			pointLabel.text = rewardPoint.ToString();
		}
	}

	private void ShowStamp(int currentPoint, int rewardPoint)
	{
		if (clearStamp != null) {
			// The stamp check is inclusive: with rewardPoint 100, a currentPoint of 100 shows the
			// stamp and 99 hides it.
			clearStamp.SetActive (currentPoint >= rewardPoint);
		}
	}

	private void SetLongPressEffect(bool enable)
	{
		if (longPress != null) {
			longPress.gameObject.SetActive (enable);
		}
	}
}
