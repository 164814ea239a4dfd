/*
 * Holds a played hole as a replay: the character and its equipment, the hole, cup and wind, and
 * every shot. Create reads it from server JSON, and ToString writes the same keys back so Create
 * can read its own output. GetStrokeCount takes the last shot's number as the hole's strokes.
 * GetScore sets that against the hole's par from master data, and ToTotalData pairs that score
 * with the player's own.
 */
using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>ホールのプレイ記録</summary>
	[System.Serializable]
	public class HolePlayRecordInfo
	{
		public int CharacterId { get; set; }
		public int CharacterFirstMp { get; set; }
		public int CupPosition { get; set; }
		public float WindDirection { get; set; }
		public float WindForce { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static HolePlayRecordInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new HolePlayRecordInfo();
			JsonData v;
			if (jsonData.TryGetValue("characterId", out v)) instance.CharacterId = (int)v;
			if (jsonData.TryGetValue("characterFirstMp", out v)) instance.CharacterFirstMp = (int)v;
			if (jsonData.TryGetValue("cupPosition", out v)) instance.CupPosition = (int)v;
			// LitJson keeps JSON numbers that have a fraction as double, so the value is read as
			// double and then narrowed to float. ToString widens it back.
			if (jsonData.TryGetValue("windDirection", out v)) instance.WindDirection = (float)(double)v;
			if (jsonData.TryGetValue("windForce", out v)) instance.WindForce = (float)(double)v;
			if (jsonData.TryGetValue("characterName", out v)) instance.CharacterName = (string)v;
			if (jsonData.TryGetValue("characterGender", out v)) instance.CharacterGender = (int)v;
			if (jsonData.TryGetValue("masterHoleSetCode", out v)) instance.MasterHoleSetCode = (int)v;
			if (jsonData.TryGetValue("masterHoleCode", out v)) instance.MasterHoleCode = (int)v;
			if (jsonData.TryGetValue("clubName", out v)) instance.ClubName = (string)v;
			instance.CharacterEquipmentInfo = CharacterEquipmentInfo.Create(jsonData.GetValueOrDefault("characterEquipmentInfo"));
			// CreateList gives null for null input. The empty-list fallback keeps ShotRecords
			// non-null for GetStrokeCount and ToString.
			instance.ShotRecords = ShotRecordInfo.CreateList(jsonData.GetValueOrDefault("shotRecords")) ?? new List<ShotRecordInfo>();
			return instance;
		}

		public string CharacterName { get; set; }
		public int CharacterGender { get; set; }
		public int MasterHoleSetCode { get; set; }
		public int MasterHoleCode { get; set; }
		public string ClubName { get; set; }
		public CharacterEquipmentInfo CharacterEquipmentInfo { get; set; }
		/// <summary>The shots played, penalties left out: their shot numbers count the penalties.</summary>
		public List<ShotRecordInfo> ShotRecords { get; set; }

		/// <summary>The strokes of the hole: the last shot's number, penalties included.</summary>
		public int GetStrokeCount()
		{
			// An empty list counts as 0 strokes. Example: shots numbered 1, 2 and 4, with a
			// one-stroke penalty after shot 2, give 4.
			return ShotRecords.Count == 0 ? 0 : ShotRecords[ShotRecords.Count - 1].ShotNumber;
		}

		public int GetScore()
		{
			// Strokes over par, negative under it: 4 strokes on a par-3 hole give +1, and 3 on a
			// par-4 give -1. Needs the HoleTable loaded and MasterHoleCode present in it.
			return GetStrokeCount() - MasterDataManager.Instance.Get<HoleTable>().Get(MasterHoleCode).par;
		}

		/// <summary>The player's hole against this record.</summary>
		public HoleResultInfo.TotalData ToTotalData(HoleRecord holeRecord)
		{
			return new HoleResultInfo.TotalData { PlayerScore = holeRecord.GetScore(), EnemyScore = GetScore() };
		}

		/// <summary>
		/// Looked up by the integer value of each ATTACH_POINT from UPPER_BODY to FACE, so the
		/// order must follow that enum's numbering. Index 0 holds null.
		/// </summary>
		static readonly string[] slotKeys = { null, "upperBody", "lowerBody", "head", "hands", "feet", "club", "accessory", "hair", "face" };

		/// <summary>The record as the JSON that Create reads.</summary>
		public override string ToString()
		{
			var json = new JsonData();
			json["characterId"] = CharacterId;
			json["characterName"] = CharacterName;
			json["characterGender"] = CharacterGender;
			json["characterFirstMp"] = CharacterFirstMp;
			json["masterHoleSetCode"] = MasterHoleSetCode;
			json["masterHoleCode"] = MasterHoleCode;
			json["clubName"] = ClubName;
			json["cupPosition"] = CupPosition;
			json["windDirection"] = (double)WindDirection;
			json["windForce"] = (double)WindForce;
			var equipment = new JsonData();
			// Walks the attach points in enum order. A slot that GetSlot returns as null is left
			// out of the JSON rather than written empty.
			for (var point = ATTACH_POINT.UPPER_BODY; point <= ATTACH_POINT.FACE; point++)
			{
				var slot = CharacterEquipmentInfo.GetSlot(point);
				if (slot == null) continue;
				var slotJson = new JsonData();
				slotJson["mainCharacterItem"] = ItemJson(slot.MainCharacterItem);
				slotJson["subCharacterItems"] = new JsonData();
				// SetJsonType makes this an array, so it is written as [] even when there are no
				// sub items.
				slotJson["subCharacterItems"].SetJsonType(JsonType.Array);
				if (slot.SubCharacterItems != null) slot.SubCharacterItems.ForEach(item => slotJson["subCharacterItems"].Add(ItemJson(item)));
				equipment[slotKeys[(int)point]] = slotJson;
			}
			json["characterEquipmentInfo"] = equipment;
			json["shotRecords"] = new JsonData();
			json["shotRecords"].SetJsonType(JsonType.Array);
			ShotRecords.ForEach(shot => json["shotRecords"].Add(shot.ToJsonData()));
			return json.ToJson();
		}

		static JsonData ItemJson(CharacterItemInfo item)
		{
			// A missing item becomes JSON null, so an empty main slot is written as null.
			if (item == null) return null;
			var json = new JsonData();
			json["id"] = item.Id;
			json["masterItemCode"] = item.MasterItemCode;
			json["level"] = item.Level;
			json["skillLevel"] = item.SkillLevel;
			json["enchantType"] = item.EnchantType;
			json["enchantValue"] = item.EnchantValue;
			return json;
		}
	}
}
