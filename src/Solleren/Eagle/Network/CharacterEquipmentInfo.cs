/*
 * Builds the character's equipment from JSON, one slot per attach point, and answers questions
 * about it. These include the slot for a point, the skills of the equipped items, the club's
 * enchant level, the total item cost and a calculated set of attributes. A null JSON node becomes
 * a null object at each level, so users must allow for missing slots and items. Clone gives new
 * slot objects and lists that share the item objects.
 */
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
			// A null node gives a null result, not an empty set of slots.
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

		/// <summary>The slot of an attach point, or null for none.</summary>
		public CharacterEquipmentSlotInfo GetSlot(ATTACH_POINT point)
		{
			// An attach point not listed here gives null, the same as an empty slot.
			switch (point)
			{
				case ATTACH_POINT.UPPER_BODY: return UpperBody;
				case ATTACH_POINT.LOWER_BODY: return LowerBody;
				case ATTACH_POINT.HEAD: return Head;
				case ATTACH_POINT.HANDS: return Hands;
				case ATTACH_POINT.FEET: return Feet;
				case ATTACH_POINT.CLUB: return Club;
				case ATTACH_POINT.ACCESSORY: return Accessory;
				case ATTACH_POINT.HAIR: return Hair;
				case ATTACH_POINT.FACE: return Face;
			}
			return null;
		}

		/// <summary>The attributes of the equipment as it is now.</summary>
		public EquipmentAttributeCalculator calculator
		{
			get
			{
				// A new calculator is built and filled on every read. Later changes to the slots
				// are not seen by a calculator already returned, and reading twice repeats the
				// work.
				var attributes = new EquipmentAttributeCalculator();
				attributes.UpdateAttributes(this);
				return attributes;
			}
		}

		/// <summary>A copy whose slots can be changed without changing this one.</summary>
		public CharacterEquipmentInfo Clone()
		{
			return new CharacterEquipmentInfo
			{
				Head = Head.Clone(), UpperBody = UpperBody.Clone(), LowerBody = LowerBody.Clone(),
				Hands = Hands.Clone(), Feet = Feet.Clone(), Club = Club.Clone(),
				Accessory = Accessory.Clone(), Hair = Hair.Clone(), Face = Face.Clone()
			};
		}

		/// <summary>Forgets the logged-in character's equipment; the next login sets it again.</summary>
		public static void UnregisterEquipmentInfo()
		{
			// Clears the shared manager's copy rather than this instance.
			WebAPIManager.GetInstance().CharacterEquipmentInfo = null;
		}

		/// <summary>The skills of the equipped items, at the items' skill levels.</summary>
		public List<SkillInfo> GetUseableSkillList()
		{
			var skills = new List<SkillInfo>();
			// The array order sets the order of the returned skills, from Head first to Face last.
			foreach (var slot in new[] { Head, UpperBody, LowerBody, Hands, Feet, Club, Accessory, Hair, Face })
			{
				// Slots with no main item add no skill; sub items never add one.
				if (slot == null || slot.MainCharacterItem == null)
				{
					continue;
				}
				var item = slot.MainCharacterItem;
				var skill = SkillInfo.Create(item.GetItemData().skillCode, item.SkillLevel);
				// A null from SkillInfo.Create leaves that item out, so the list can be shorter
				// than the number of equipped items.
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
			// For example, with no club or an empty club slot this gives 0; with a club item of
			// Level 3 it gives 3.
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
			// A null slot node gives a null slot.
			if (jsonData == null) return null;
			return new CharacterEquipmentSlotInfo
			{
				MainCharacterItem = CharacterItemInfo.Create(jsonData.GetValueOrDefault("mainCharacterItem")),
				SubCharacterItems = CharacterItemInfo.CreateList(jsonData.GetValueOrDefault("subCharacterItems"))
			};
		}

		public CharacterEquipmentSlotInfo Clone()
		{
			// The main item and the sub items are shared with the original. Only the list is new,
			// so adding or removing sub items in the copy leaves the original alone. A null list
			// becomes an empty one.
			return new CharacterEquipmentSlotInfo
			{
				MainCharacterItem = MainCharacterItem,
				SubCharacterItems = SubCharacterItems == null ? new List<CharacterItemInfo>() : new List<CharacterItemInfo>(SubCharacterItems)
			};
		}

		/// <summary>The cost of the main item and the sub-slot items.</summary>
		public int GetTotalCost()
		{
			// For example, a main item of cost 3 and sub items of cost 2 and 1 give 6; an empty
			// slot gives 0.
			int cost = MainCharacterItem == null ? 0 : MainCharacterItem.GetItemData().cost;
			if (SubCharacterItems != null) SubCharacterItems.ForEach(item => cost += item.GetItemData().cost);
			return cost;
		}
	}
}
