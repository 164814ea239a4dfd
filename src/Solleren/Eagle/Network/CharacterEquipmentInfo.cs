using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>キャラクター装備情報</summary>
	[System.Serializable]
	public class CharacterEquipmentInfo
	{
		public CharacterEquipmentSlotInfo Head { get; set; }
		public CharacterEquipmentSlotInfo UpperBody { get; set; }
		public CharacterEquipmentSlotInfo LowerBody { get; set; }
		public CharacterEquipmentSlotInfo Hands { get; set; }
		public CharacterEquipmentSlotInfo Feet { get; set; }
		public CharacterEquipmentSlotInfo Club { get; set; }
		public CharacterEquipmentSlotInfo Accessory { get; set; }
		public CharacterEquipmentSlotInfo Hair { get; set; }
		public CharacterEquipmentSlotInfo Face { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static CharacterEquipmentInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			return new CharacterEquipmentInfo
			{
				Head = CharacterEquipmentSlotInfo.Create(jsonData.GetValueOrDefault("head")),
				UpperBody = CharacterEquipmentSlotInfo.Create(jsonData.GetValueOrDefault("upperBody")),
				LowerBody = CharacterEquipmentSlotInfo.Create(jsonData.GetValueOrDefault("lowerBody")),
				Hands = CharacterEquipmentSlotInfo.Create(jsonData.GetValueOrDefault("hands")),
				Feet = CharacterEquipmentSlotInfo.Create(jsonData.GetValueOrDefault("feet")),
				Club = CharacterEquipmentSlotInfo.Create(jsonData.GetValueOrDefault("club")),
				Accessory = CharacterEquipmentSlotInfo.Create(jsonData.GetValueOrDefault("accessory")),
				Hair = CharacterEquipmentSlotInfo.Create(jsonData.GetValueOrDefault("hair")),
				Face = CharacterEquipmentSlotInfo.Create(jsonData.GetValueOrDefault("face"))
			};
		}

		/// <summary>The attributes of the equipment as it is now.</summary>
		public EquipmentAttributeCalculator calculator
		{
			get
			{
				var attributes = new EquipmentAttributeCalculator();
				attributes.UpdateAttributes(this);
				return attributes;
			}
		}

		CharacterEquipmentSlotInfo[] Slots
		{
			get { return new[] { Head, UpperBody, LowerBody, Hands, Feet, Club, Accessory, Hair, Face }; }
		}

		/// <summary>The skills of the equipped items, at the items' skill levels.</summary>
		public List<SkillInfo> GetUseableSkillList()
		{
			var skills = new List<SkillInfo>();
			foreach (var slot in Slots)
			{
				if (slot == null || slot.MainCharacterItem == null)
				{
					continue;
				}
				var item = slot.MainCharacterItem;
				var skill = SkillInfo.Create(MasterDataManager.Instance.GetItemData(item.MasterItemCode).master_skill_code, item.SkillLevel);
				if (skill != null)
				{
					skills.Add(skill);
				}
			}
			return skills;
		}

		/// <summary>The enchant level of the club, which its shots show; 0 without a club.</summary>
		public int GetEnchantEffectLevel()
		{
			return Club == null || Club.MainCharacterItem == null ? 0 : Club.MainCharacterItem.Level;
		}
	}

	/// <summary>装備部位ごとの装備アイテム</summary>
	[System.Serializable]
	public class CharacterEquipmentSlotInfo
	{
		public CharacterItemInfo MainCharacterItem { get; set; }
		public List<CharacterItemInfo> SubCharacterItems { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static CharacterEquipmentSlotInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			return new CharacterEquipmentSlotInfo
			{
				MainCharacterItem = CharacterItemInfo.Create(jsonData.GetValueOrDefault("mainCharacterItem")),
				SubCharacterItems = CharacterItemInfo.CreateList(jsonData.GetValueOrDefault("subCharacterItems"))
			};
		}
	}
}
