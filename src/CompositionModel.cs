using System;
using System.Collections.Generic;
using Solleren.Eagle.Network;

/// <summary>
/// A normal composition: the character's equipment, the base (the first item chosen) and up to ten
/// materials, what they cost and give by the composition master, and the composition itself.
/// </summary>
public class CompositionModel
{
	const int MaxMaterialCount = 10;

	public event Action<CompositionItem> onSetBaseItem;
	public event Action<CompositionItem> onAddMaterialItem;
	public event Action<CompositionItem> onRemoveMaterialItem;
	public event Action onClearAllItems;
	public event Action onUpdateCompositionItems;
	public event Action<CompositionResultInfo> onCompleteComposition;
	public event Action<string> onFailedComposition;

	List<CompositionItem> materialItems = new List<CompositionItem>();

	public List<CompositionItem> ItemList { get; private set; }

	public CompositionItem BaseItem { get; private set; }

	public void SetCharacterItems(List<CharacterItemInfo> items)
	{
		ItemList = items.ConvertAll(item => new CompositionItem(item, item.GetItemData()));
		ClearAllItems();
		if (onUpdateCompositionItems != null) onUpdateCompositionItems();
	}

	/// <summary>Loads the character's equipment from the server.</summary>
	public void GetCharacterItems()
	{
		CharacterItemInfo.LoadItems(items => SetCharacterItems(items.FindAll(item => item.IsEquipment())));
	}

	public void ClearAllItems()
	{
		BaseItem = null;
		materialItems.Clear();
		if (onClearAllItems != null) onClearAllItems();
	}

	/// <summary>The first item chosen is the base, the next ones materials; an item chosen already is ignored.</summary>
	public void AddCompositionItem(int characterItemId)
	{
		var item = ItemList.Find(i => i.characterItem.Id == characterItemId);
		if (item == null || item == BaseItem || materialItems.Contains(item)) return;
		if (BaseItem == null)
		{
			BaseItem = item;
			if (onSetBaseItem != null) onSetBaseItem(item);
		}
		else if (materialItems.Count < MaxMaterialCount)
		{
			materialItems.Add(item);
			if (onAddMaterialItem != null) onAddMaterialItem(item);
		}
	}

	public void RemoveMaterialItemAt(int index)
	{
		var item = GetMaterialItemAt(index);
		if (item == null) return;
		materialItems.RemoveAt(index);
		if (onRemoveMaterialItem != null) onRemoveMaterialItem(item);
	}

	public CompositionItem GetMaterialItemAt(int index)
	{
		return index >= 0 && index < materialItems.Count ? materialItems[index] : null;
	}

	public int GetMaterialItemCount()
	{
		return materialItems.Count;
	}

	public List<CompositionItem> GetMaterialItems()
	{
		return new List<CompositionItem>(materialItems);
	}

	public int IndexOfMaterialItem(int characterItemId)
	{
		return materialItems.FindIndex(item => item.characterItem.Id == characterItemId);
	}

	public bool IsCompositionItemSelected()
	{
		return BaseItem != null && materialItems.Count > 0;
	}

	/// <summary>The gold of a composition of this many materials on a base of the rarity.</summary>
	public static int GetExecutionCost(int baseRarity, int materialCount)
	{
		return Rule(baseRarity).gold * materialCount;
	}

	public int GetExecutionCost()
	{
		return BaseItem == null ? 0 : GetExecutionCost(BaseItem.itemMaster.rarity, materialItems.Count);
	}

	/// <summary>Each material gives its rarity's experience, half again on a base of its attach point.</summary>
	public int GetExpGain()
	{
		int exp = 0;
		materialItems.ForEach(item => {
			int gain = Rule(item.itemMaster.rarity).exp;
			exp += item.itemMaster.attachPoint == BaseItem.itemMaster.attachPoint ? gain * 3 / 2 : gain;
		});
		return exp;
	}

	/// <summary>The levels that the composition gives the base.</summary>
	public int GetMaxLvUpCount()
	{
		var result = GetCompositionResultInfo();
		return result == null ? 0 : result.afterLevel - result.beforeLevel;
	}

	/// <summary>Each material with the base's skill raises the skill a level.</summary>
	public int GetSkillUpCount()
	{
		if (BaseItem == null || BaseItem.itemMaster.skillCode <= 0) return 0;
		return materialItems.FindAll(item => item.itemMaster.skillCode == BaseItem.itemMaster.skillCode).Count;
	}

	/// <summary>
	/// The base as the composition leaves it: each level takes the level times its rarity's level
	/// experience, up to the level cap, where the experience left goes.
	/// </summary>
	public CompositionResultInfo GetCompositionResultInfo()
	{
		if (BaseItem == null) return null;
		var item = BaseItem.characterItem;
		int levelExp = Rule(BaseItem.itemMaster.rarity).level_exp;
		int level = item.Level;
		int exp = item.Experience + GetExpGain();
		var levelUpParams = new List<int> { item.GetMainParam() };
		while (level < item.LevelCap() && exp >= levelExp * level)
		{
			exp -= levelExp * level;
			level++;
			levelUpParams.Add(Copy(item, level, 0).GetMainParam());
		}
		bool capped = level >= item.LevelCap();
		var resultItem = Copy(item, level, capped ? 0 : exp);
		resultItem.SkillLevel += GetSkillUpCount();
		return new CompositionResultInfo
		{
			beforeLevel = item.Level,
			afterLevel = level,
			remainExp = capped ? 0 : exp,
			nextLevelExp = capped ? 0 : levelExp * level,
			levelUpParams = levelUpParams.ToArray(),
			resultItem = resultItem,
			beforeGold = WebAPIManager.GetInstance().UserInfo.Gold,
			executionCost = GetExecutionCost()
		};
	}

	/// <summary>Composes on the server; short gold is refused here first. The gold is taken on success.</summary>
	public void ExecuteComposition()
	{
		if (!IsCompositionItemSelected()) return;
		var result = GetCompositionResultInfo();
		var webAPI = WebAPIManager.GetInstance();
		if (webAPI.UserInfo.Gold < result.executionCost)
		{
			if (onFailedComposition != null) onFailedComposition(TextManager.GetString("COMPOSITION_NOT_ENOUGH_GOLD"));
			return;
		}
		var materialIds = materialItems.ConvertAll(item => item.characterItem.Id);
		webAPI.WebAPI.StartTask(
			webAPI.WebAPI.Interface.CombineEquipmentAsync(webAPI.CharacterInfo.Id, BaseItem.characterItem.Id, materialIds).OnComplete(t => {
				if (!t.IsCompleted) return;
				webAPI.UserInfo.Gold -= result.executionCost;
				webAPI.CharacterEquipmentInfo = t.Result.CharacterEquipmentInfo;
				result.resultItem = t.Result.CharacterItemInfo;
				if (onCompleteComposition != null) onCompleteComposition(result);
			}),
			null);
	}

	public static COMPOSITION_DATA Rule(int rarity)
	{
		return MasterDataManager.Instance.Get<CompositionTable>().Get(rarity);
	}

	static CharacterItemInfo Copy(CharacterItemInfo item, int level, int exp)
	{
		return new CharacterItemInfo
		{
			Id = item.Id, MasterItemCode = item.MasterItemCode, Level = level, Experience = exp,
			SkillLevel = item.SkillLevel, Locked = item.Locked, Amount = item.Amount,
			EnchantType = item.EnchantType, EnchantValue = item.EnchantValue
		};
	}
}

/// <summary>An item chosen for a composition, with its master row.</summary>
public class CompositionItem
{
	public CharacterItemInfo characterItem;
	public ITEM_DATA itemMaster;

	public CompositionItem(CharacterItemInfo characterItem, ITEM_DATA itemMaster)
	{
		this.characterItem = characterItem;
		this.itemMaster = itemMaster;
	}
}

/// <summary>
/// What a composition does to the base: its levels and experience, its main parameter at each level
/// from the one before (levelUpParams), the item after, and the gold.
/// </summary>
public class CompositionResultInfo
{
	public int beforeLevel;
	public int afterLevel;
	public int remainExp;
	public int nextLevelExp;
	public int[] levelUpParams;
	public CharacterItemInfo resultItem;
	public int beforeGold;
	public int executionCost;
}
