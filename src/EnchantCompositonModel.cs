using System;
using System.Collections.Generic;
using Solleren.Eagle.Network;

/// <summary>
/// An enchant: a base of an enchantable rarity and attach point, and a material of an enchantable
/// rarity, which the enchant uses up to give the base one parameter from its rarity's ranges. The
/// cards refuse a base below its level cap and a material of another rarity, locked or worn.
/// </summary>
public class EnchantCompositonModel
{
	List<CharacterItemInfo> items = new List<CharacterItemInfo>();

	public CompositionItem BaseItem { get; private set; }
	public CompositionItem MaterialItem { get; private set; }

	public void SetCharacterItems(List<CharacterItemInfo> items)
	{
		this.items = items;
		SetBaseItem(null);
	}

	public List<CharacterItemInfo> GetBaseItems()
	{
		return items.FindAll(item => item.IsEnchantableRarity() && item.IsEnchantableAttachPoint());
	}

	public List<CharacterItemInfo> GetMaterialItems()
	{
		return items.FindAll(item => item.Id != BaseItem.characterItem.Id && item.IsEnchantableRarity());
	}

	public void SetBaseItem(CharacterItemInfo item)
	{
		BaseItem = item == null ? null : new CompositionItem(item, item.GetItemData());
		MaterialItem = null;
	}

	public void SetMaterialItem(CharacterItemInfo item)
	{
		MaterialItem = item == null ? null : new CompositionItem(item, item.GetItemData());
	}

	/// <summary>The enchant rules of the base's rarity.</summary>
	public COMPOSITION_DATA Rule
	{
		get { return CompositionModel.Rule(BaseItem.itemMaster.rarity); }
	}

	/// <summary>Enchants on the server; the gold is taken on success.</summary>
	public void ExecuteEnchant(Action<EnchantCompositonResultInfo> onComplete)
	{
		var webAPI = WebAPIManager.GetInstance();
		var result = new EnchantCompositonResultInfo { baseItem = BaseItem, materialItem = MaterialItem };
		int cost = Rule.enchant_gold;
		webAPI.WebAPI.StartTask(
			webAPI.WebAPI.Interface.EnchantEquipmentAsync(webAPI.CharacterInfo.Id, BaseItem.characterItem.Id, MaterialItem.characterItem.Id).OnComplete(t => {
				if (!t.IsCompleted) return;
				webAPI.UserInfo.Gold -= cost;
				webAPI.CharacterEquipmentInfo = t.Result.CharacterEquipmentInfo;
				result.item = t.Result.CharacterItemInfo;
				onComplete(result);
			}),
			null);
	}
}

/// <summary>An enchant's outcome: the enchanted item, and the base and material as they were.</summary>
public class EnchantCompositonResultInfo
{
	public CharacterItemInfo item;
	public CompositionItem baseItem;
	public CompositionItem materialItem;
}
