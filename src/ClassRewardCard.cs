using System;
using UnityEngine;

/// <summary>
/// One class (player rank) in the class reward window: its icon and name; a tap asks for its
/// rewards.
/// </summary>
public class ClassRewardCard : MonoBehaviour
{
	[SerializeField]
	UISprite iconSprite;
	[SerializeField]
	UILabel nameLabel;

	PLAYER_RANK_DATA rankData;
	Action<int> onClick;

	public void SetCardInfo(PLAYER_RANK_DATA data, Action<int> onClick)
	{
		rankData = data;
		this.onClick = onClick;
		iconSprite.spriteName = data.GetIconName();
		nameLabel.text = data.name;
	}

	void OnClick()
	{
		if (onClick != null)
		{
			onClick(rankData.code);
		}
	}
}
