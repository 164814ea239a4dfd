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
