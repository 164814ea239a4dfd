/*
 * Shows the player's total points in the team event and the next reward to reach, read from the
 * TeamEventHUD ancestor found in Awake. UpdateInfo gets the next reward from NextReward; once none
 * is left, it shows the completion stamp with the highest reward instead.
 */
using UnityEngine;
using System.Linq;
using Eagle;

public class TeamEventIndividualInfoView : MonoBehaviour
{
	[SerializeField]
	private UILabel totalPlayerPpLabel;

	[SerializeField]
	private UILabel nextRewardLabel;

	[SerializeField]
	private UISprite itemBg;

	[SerializeField]
	private UITexture itemIcon;

	[SerializeField]
	private GameObject rewardCompleteStamp;

	[SerializeField]
	private GameObject longPress;

	private TeamEventHUD parent;

	private void Awake()
	{
		this.parent = NGUITools.FindInParents<TeamEventHUD>(this.gameObject);
	}

	/// <summary>
	/// Example: a total of 120 with rewards at 100, 150 and 200 picks 150 and passes 30 as the
	/// remaining points.
	/// </summary>
	public void UpdateInfo()
	{
		this.totalPlayerPpLabel.text = this.parent.IndividualScore.TotalPp.ToString();

		var nextReward = this.NextReward();
		if (nextReward == null)
		{
			this.nextRewardLabel.gameObject.SetActive(false);
			this.rewardCompleteStamp.SetActive(true);

			// When every reward has been reached, the icon shows the reward with the highest
			// target, taking the first in list order on a tie.
			int maxTargetPp = this.parent.CurrentEvent.Rewards
				.Select(r => r.targetPp)
				.Max();
			TEAM_EVENT_REWARD_DATA maxReward = this.parent.CurrentEvent.Rewards
				.Where(r => r.targetPp == maxTargetPp)
				.FirstOrDefault();
			this.SetRewardIcon(maxReward);
		}
		else
		{
			this.nextRewardLabel.gameObject.SetActive(true);
			this.rewardCompleteStamp.SetActive(false);

			this.nextRewardLabel.text = TextManager.Format("TEAM_EVENT_NEXT_REWARD", nextReward.targetPp - this.parent.IndividualScore.TotalPp);

			this.SetRewardIcon(nextReward);
		}
	}

	/// <summary>
	/// Equipment rewards get a long-press detail dialog set up with their initial skill level;
	/// other rewards switch long press off.
	/// </summary>
	public void SetRewardIcon(TEAM_EVENT_REWARD_DATA reward)
	{
		var rewardData = MasterDataManager.Instance.Get<RewardTable>().Get(reward.masterRewardName);
		var itemData = rewardData.GetItemData();

		if (itemData.IsEquipment)
		{
			this.itemIcon.GetComponent<InstantiateItemDetailDialog>().SetItemData(itemData, rewardData.initial_skill_level);
			this.longPress.SetActive(true);
		}
		else
		{
			this.longPress.SetActive(false);
		}

		this.SetItem(itemData, rewardData.amount);
	}

	private void SetItem(ITEM_DATA item, int amount)
	{
		this.itemBg.spriteName = Solleren.Eagle.Network.CharacterItemInfo.GetIconBackgroundSpriteName(item);
		ImageLoader.LoadItemIcon(item.iconPath, this.itemIcon);
	}

	/// <summary>
	/// Returns the lowest-target reward strictly above the total, taking the first in list order on
	/// a tie, or null when the total has reached every target.
	/// </summary>
	private TEAM_EVENT_REWARD_DATA NextReward()
	{
		var rewards = this.parent.CurrentEvent.Rewards
			.Where(r => r.targetPp > this.parent.IndividualScore.TotalPp);

		if (rewards == null || !rewards.Any())
		{
			return null;
		}

		int minPp = rewards.Select(r => r.targetPp).Min();
		var nextReward = rewards
			.Where(r => r.targetPp == minPp)
			.FirstOrDefault();

		return nextReward;
	}

}
