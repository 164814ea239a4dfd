using System;
using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>キャラクターアイテム情報</summary>
	[System.Serializable]
	public class CharacterItemInfo
	{
		public int Id { get; set; }
		public int MasterItemCode { get; set; }
		public int Level { get; set; }
		public int SkillLevel { get; set; }
		public bool Locked { get; set; }
		public int Amount { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static CharacterItemInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new CharacterItemInfo();
			JsonData v;
			if (jsonData.TryGetValue("id", out v)) instance.Id = (int)v;
			if (jsonData.TryGetValue("masterItemCode", out v)) instance.MasterItemCode = (int)v;
			if (jsonData.TryGetValue("level", out v)) instance.Level = (int)v;
			if (jsonData.TryGetValue("skillLevel", out v)) instance.SkillLevel = (int)v;
			if (jsonData.TryGetValue("locked", out v)) instance.Locked = (bool)v;
			if (jsonData.TryGetValue("amount", out v)) instance.Amount = (int)v;
			if (jsonData.TryGetValue("enchantType", out v)) instance.EnchantType = (int)v;
			if (jsonData.TryGetValue("enchantValue", out v)) instance.EnchantValue = (int)v;
			if (jsonData.TryGetValue("experience", out v)) instance.Experience = (int)v;
			return instance;
		}

		public static List<CharacterItemInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<CharacterItemInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}

		public ITEM_DATA GetItemData()
		{
			return MasterDataManager.Instance.GetItemData(MasterItemCode);
		}

		/// <summary>An item that is not worn: it is used up and held as an amount.</summary>
		public bool IsConsumable()
		{
			return GetItemData().attachPoint == 0;
		}

		/// <summary>The selected character's items, from the server.</summary>
		public static void LoadItems(Action<List<CharacterItemInfo>> onLoaded)
		{
			var webAPI = WebAPIManager.GetInstance();
			webAPI.WebAPI.StartTask(
				webAPI.WebAPI.Interface.ListCharacterItemsAsync(webAPI.CharacterInfo.Id).OnComplete(t => {
					if (t.IsCompleted) onLoaded(t.Result.Items);
				}),
				() => LoadItems(onLoaded),
				true);
		}

		/// <summary>The enchanted parameter, in ITEM_DATA.ParamKind's order; 0 when not enchanted.</summary>
		public int EnchantType { get; set; }
		public int EnchantValue { get; set; }

		public enum SortType
		{
			None,
			LevelHigh,
		}

		public enum FilterType
		{
			None,
			Club,
			Accessory,
			UnderRarity2,
			NoSkill,
			Skill,
		}

		static readonly string[] ParamIconNames = { string.Empty, "Icon skill", "Icon power", "Icon controle", "Icon spin", "Icon stability" };

		public SKILL_DATA GetSkillData()
		{
			return GetItemData().GetSkillData();
		}

		public SKILL_DATA GetSkillData(int skillCode)
		{
			return MasterDataManager.Instance.Get<SkillTable>().Get(skillCode);
		}

		/// <summary>The skill's icon, or null for an item without a skill.</summary>
		public UnityEngine.Texture GetSkillIconTexture()
		{
			var skill = GetItemData().HasSkill ? GetSkillData() : null;
			return skill == null ? null : UnityEngine.Resources.Load(skill.SpriteName) as UnityEngine.Texture2D;
		}

		/// <summary>A base parameter grown by the item's level.</summary>
		int GetParam(ATTACH_POINT type)
		{
			var data = GetItemData();
			int value = data.GetBaseParamValue(type);
			return value + value * data.growthRate * (Level - 1) / 100;
		}

		public int GetMainParam()
		{
			return GetParam(GetItemData().GetMainParamType());
		}

		public string GetMainParamIconName()
		{
			return GetParamIconName(GetItemData().GetMainParamType());
		}

		public bool HasSubParam
		{
			get { return GetItemData().HasSubParam; }
		}

		public int GetSubParam()
		{
			return HasSubParam ? GetParam(GetItemData().GetSubParamType()) : 0;
		}

		public string GetSubParamIconName()
		{
			return HasSubParam ? GetParamIconName(GetItemData().GetSubParamType()) : string.Empty;
		}

		public static string GetParamIconName(ATTACH_POINT type)
		{
			return ParamIconNames[ITEM_DATA.ParamKind(type)];
		}

		public bool Enchanted()
		{
			return EnchantType > 0;
		}

		public int GetEnchantParam()
		{
			return EnchantValue;
		}

		public string GetEnchantParamIconName()
		{
			return ParamIconNames[EnchantType];
		}

		public bool IsFixedLevelItem()
		{
			return GetItemData().IsFixedLevelItem();
		}

		public int LevelCap()
		{
			return GetItemData().LevelCap();
		}

		public bool IsMaxLevel()
		{
			return Level >= LevelCap();
		}

		public bool IsEquipment()
		{
			return GetItemData().IsEquipment;
		}

		/// <summary>0 when the item is its slot's main item, else -1.</summary>
		public int IndexOfMainSlotItem()
		{
			var slot = WebAPIManager.GetInstance().CharacterEquipmentInfo.GetSlot((ATTACH_POINT)GetItemData().attachPoint);
			return slot != null && slot.MainCharacterItem != null && slot.MainCharacterItem.Id == Id ? 0 : -1;
		}

		/// <summary>The sub-slot that holds the item, or -1.</summary>
		public int IndexOfSubSlotItem()
		{
			var slot = WebAPIManager.GetInstance().CharacterEquipmentInfo.GetSlot((ATTACH_POINT)GetItemData().attachPoint);
			return slot == null || slot.SubCharacterItems == null ? -1 : slot.SubCharacterItems.FindIndex(item => item.Id == Id);
		}

		public bool IsMainSlotItem()
		{
			return IndexOfMainSlotItem() >= 0;
		}

		public bool IsSubSlotItem()
		{
			return IndexOfSubSlotItem() >= 0;
		}

		/// <summary>Locked and worn items cannot be sold.</summary>
		public bool Saleable()
		{
			return !Locked && !IsMainSlotItem() && !IsSubSlotItem();
		}

		public string GetIconBackgroundSpriteName()
		{
			return GetIconBackgroundSpriteName(GetItemData());
		}

		public string GetEquipmentMarkSpriteName()
		{
			return IsMainSlotItem() ? "Main" : IsSubSlotItem() ? "Sub" : string.Empty;
		}

		public static List<CharacterItemInfo> Filter(List<CharacterItemInfo> items, FilterType type)
		{
			switch (type)
			{
				case FilterType.Club: return items.FindAll(item => item.GetItemData().IsAttachPoint(ATTACH_POINT.CLUB));
				case FilterType.Accessory: return items.FindAll(item => item.GetItemData().IsAttachPoint(ATTACH_POINT.ACCESSORY));
				case FilterType.UnderRarity2: return items.FindAll(item => item.GetItemData().rarity <= 2);
				case FilterType.NoSkill: return items.FindAll(item => !item.GetItemData().HasSkill);
				case FilterType.Skill: return items.FindAll(item => item.GetItemData().HasSkill);
			}
			return new List<CharacterItemInfo>(items);
		}

		/// <summary>A sorted copy: LevelHigh puts higher levels first, newer items first within a level; None keeps the order.</summary>
		public static List<CharacterItemInfo> Sort(List<CharacterItemInfo> items, SortType type)
		{
			var sorted = new List<CharacterItemInfo>(items);
			if (type == SortType.LevelHigh) sorted.Sort((a, b) => a.Level != b.Level ? b.Level - a.Level : b.Id - a.Id);
			return sorted;
		}

		/// <summary>The background sprite of an item's icon, by its rarity.</summary>
		public static string GetIconBackgroundSpriteName(ITEM_DATA itemData)
		{
			return "Bg icon_rank" + itemData.rarity;
		}

		/// <summary>The same sprite; every caller passes false.</summary>
		public static string GetIconBackgroundSpriteName(ITEM_DATA itemData, bool flag)
		{
			return GetIconBackgroundSpriteName(itemData);
		}

		/// <summary>The experience gained into the item's level.</summary>
		public int Experience { get; set; }

		public bool HasSkill
		{
			get { return GetItemData().HasSkill; }
		}

		/// <summary>The enchanted parameter, 1 skill power ... 5 stability.</summary>
		public int GetEnchantParamType()
		{
			return EnchantType;
		}

		public string GetEnchantParamName()
		{
			return Composition2HUD.GetParamJapaneseName(GetEnchantParamIconName());
		}

		/// <summary>Gold rarity (5) and above can be enchanted.</summary>
		public bool IsEnchantableRarity()
		{
			return GetItemData().rarity >= 5;
		}

		/// <summary>Clubs and accessories cannot be enchanted.</summary>
		public bool IsEnchantableAttachPoint()
		{
			var data = GetItemData();
			return !data.IsAttachPoint(ATTACH_POINT.CLUB) && !data.IsAttachPoint(ATTACH_POINT.ACCESSORY);
		}

		public static int LevelCap(ITEM_DATA itemData)
		{
			return itemData.LevelCap();
		}

		/// <summary>The rarity mark of an item, by its rarity.</summary>
		public static string GetRaritySpriteName(ITEM_DATA itemData)
		{
			return "Icon Rare" + itemData.rarity;
		}

		/// <summary>The name of the parameter that a slot stands for.</summary>
		public static string GetParamName(ATTACH_POINT type)
		{
			return Composition2HUD.GetParamJapaneseName(GetParamIconName(type));
		}
	}
}
