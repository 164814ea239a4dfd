/*
 * Fills a reward row on the stage result screen with the reward item's name, rarity background,
 * icon and goal distance. It then resets every UITweener under this object and plays it forward
 * again, so the entry animation replays each time new data is set.
 */
using UnityEngine;
using Solleren.Eagle.Network;

public class DriconEventStageResultReward : MonoBehaviour {
	#region Field
	[SerializeField]
	private UILabel itemNameLabel;
	
	[SerializeField]
	private UISprite itemIconBg;
	[SerializeField]
	private UITexture itemIcon;
	
	[SerializeField]
	private UILabel goalDistanceLabel;
	#endregion Field

	#region Setter
	public void SetRewardData(DRICON_EVENT_DISTANCE_REWARD_DATA rewardData) {
		ITEM_DATA master = rewardData.GetRewardData().GetItemData();
		itemNameLabel.text = master.name;
		itemIconBg.spriteName = CharacterItemInfo.GetRaritySpriteName(master);
		ImageLoader.LoadItemIcon(master.iconPath, itemIcon);
		
		this.goalDistanceLabel.text = rewardData.distance_yards + " y";
		
		ResetTween();
	}
	#endregion Setter

	private void ResetTween() {
		UITweener[] tweeners = GetComponentsInChildren<UITweener>();
		foreach (UITweener tweener in tweeners) {
			tweener.Reset();
			tweener.Play(true);
		}
	}
}
