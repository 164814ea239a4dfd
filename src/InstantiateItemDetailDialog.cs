using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// Holds the item that its button's detail dialog shows: an owned item, or a master item at a
/// skill level.
/// </summary>
public class InstantiateItemDetailDialog : MonoBehaviour
{
	public CharacterItemInfo ItemInfo { get; private set; }
	public ITEM_DATA ItemData { get; private set; }
	public int SkillLevel { get; private set; }

	public void SetItemDetailInfo(CharacterItemInfo item)
	{
		ItemInfo = item;
		ItemData = item.GetItemData();
		SkillLevel = item.SkillLevel;
	}

	public void SetItemData(ITEM_DATA itemData, int skillLevel)
	{
		ItemInfo = null;
		ItemData = itemData;
		SkillLevel = skillLevel;
	}

	public void ResetInfo()
	{
		ItemInfo = null;
		ItemData = null;
		SkillLevel = 0;
	}
}
