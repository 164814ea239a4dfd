/*
 * Fills an equipment reward card from item data plus the given level, skill level and amount. The
 * level area shows a max marker instead of "Lv" text when a non-fixed-level item is at or above
 * its cap. The sub-parameter and skill sections are shown only when the item has them. The
 * acquired icon is optional in the prefab.
 */
using UnityEngine;
using Solleren.Eagle.Network;

public class RewardEquipmentCard : MonoBehaviour
{
    [SerializeField]
    UILabel amountLabel = default;
    [SerializeField]
    UILabel nameLabel = default;
    [SerializeField]
    UILabel costLabel = default;
    [SerializeField]
    UILabel lvLabel = default;
    [SerializeField]
    UILabel lvMaxLabel = default;
    [SerializeField]
    GameObject itemLvMaxObj = default;
    [SerializeField]
    UISprite itemRarity = default;
    [SerializeField]
    UISprite itemBg = default;
    [SerializeField]
    UITexture itemIcon = default;
    [SerializeField]
    UISprite param1Icon = default;
    [SerializeField]
    UILabel param1NameLabel = default;
    [SerializeField]
    UILabel param1ValueLabel = default;
    [SerializeField]
    GameObject param2Root = default;
    [SerializeField]
    UISprite param2Icon = default;
    [SerializeField]
    UILabel param2NameLabel = default;
    [SerializeField]
    UILabel param2ValueLabel = default;
    [SerializeField]
    GameObject skillRoot = default;
    [SerializeField]
    UILabel skillNameLabel = default;
    [SerializeField]
    UILabel skillLvLabel = default;
    [SerializeField]
    UITexture skillIcon = default;
    [SerializeField]
    UISprite acquiredTitleIcon = default;

    /// <summary>
    /// acquired defaults to false, so callers that omit it hide the acquired icon.
    /// </summary>
    public void SetInfo(ITEM_DATA itemData, int level, int skillLevel, int amount, bool acquired = false)
    {
        amountLabel.text = amount.ToString();
        nameLabel.text = itemData.name;
        costLabel.text = itemData.cost.ToString();

        // Fixed-level items always show the Lv text. With a cap of 50, level 50 shows the max
        // marker and level 1 shows "Lv1".
        if (!itemData.IsFixedLevelItem() && (level >= itemData.LevelCap()))
        {
            lvLabel.gameObject.SetActive(false);
            itemLvMaxObj.SetActive(true);
        }
        else
        {
            lvLabel.gameObject.SetActive(true);
            itemLvMaxObj.SetActive(false);
            lvLabel.text = "Lv" + level.ToString();
        }

        lvMaxLabel.text = CharacterItemInfo.LevelCap(itemData).ToString();
        itemRarity.spriteName = CharacterItemInfo.GetRaritySpriteName(itemData);
        itemBg.spriteName = CharacterItemInfo.GetIconBackgroundSpriteName(itemData, false);
        ImageLoader.LoadItemIcon(itemData.iconPath, itemIcon);

        // The background's detail-dialog component receives the item and skill level for the item
        // detail dialog.
        itemBg.GetComponent<InstantiateItemDetailDialog>().SetItemData(itemData, skillLevel);

        ATTACH_POINT param1Type = itemData.GetMainParamType();
        param1Icon.spriteName = CharacterItemInfo.GetParamIconName(param1Type);
        param1NameLabel.text = CharacterItemInfo.GetParamName(param1Type);
        param1ValueLabel.text = itemData.GetBaseParamValue(param1Type).ToString();

        // When the item has no sub-parameter, its labels are hidden but not rewritten.
        param2Root.SetActive(itemData.HasSubParam);
        if (itemData.HasSubParam)
        {
            ATTACH_POINT param2Type = itemData.GetSubParamType();
            param2Icon.spriteName = CharacterItemInfo.GetParamIconName(param2Type);
            param2NameLabel.text = CharacterItemInfo.GetParamName(param2Type);
            param2ValueLabel.text = itemData.GetBaseParamValue(param2Type).ToString();
        }

        // When the item has no skill, the skill labels are hidden but not rewritten.
        skillRoot.SetActive(itemData.HasSkill);
        if (itemData.HasSkill)
        {
            SKILL_DATA skillData = itemData.GetSkillData();
            skillNameLabel.text = skillData.name;
            skillLvLabel.text = skillLevel.ToString();
            ImageLoader.LoadSkillIcon(skillData.SpriteName, skillIcon);
        }

        // 取得済みのステータス表示
        if(acquiredTitleIcon != null)
        {
            acquiredTitleIcon.gameObject.SetActive(acquired);
        }
    }
}
