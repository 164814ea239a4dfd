// Stands in for the game server's item records: the characters' items and what they wear.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		// The equipment's keys by attach point (1 upper body ... 9 face).
		static readonly string[] SlotKeys = { null, "upperBody", "lowerBody", "head", "hands", "feet", "club", "accessory", "hair", "face" };

		/// <summary>The characters' items, in the shape the API sends them, with their "characterId".</summary>
		public List<JsonData> CharacterItems { get; } = new List<JsonData>();

		public static string SlotKey(int attachPoint)
		{
			return SlotKeys[attachPoint];
		}

		/// <summary>A row of a master table in the seed's bundles, or null.</summary>
		public JsonData MasterRow(string table, int code)
		{
			var rows = MasterRows(table);
			for (int i = 0; i < rows.Count; i++)
			{
				if ((int)rows[i]["code"] == code) return rows[i];
			}
			return null;
		}

		/// <summary>
		/// Gives the character an item: a consumable (not worn) is added to the amount held, anything
		/// else is a new item. The record as the API sends it.
		/// </summary>
		public JsonData GiveItem(int characterId, int masterItemCode, int amount)
		{
			var record = Int(MasterRow("ItemTable", masterItemCode), "attachPoint") == 0
				? CharacterItems.Find(item => (int)item["characterId"] == characterId && (int)item["masterItemCode"] == masterItemCode)
				: null;
			if (record == null)
			{
				record = new JsonData();
				record["id"] = NextId();
				record["characterId"] = characterId;
				record["masterItemCode"] = masterItemCode;
				record["level"] = 1;
				record["skillLevel"] = 1;
				record["locked"] = false;
				record["amount"] = 0;
				CharacterItems.Add(record);
			}
			record["amount"] = (int)record["amount"] + amount;
			return record;
		}

		/// <summary>A number of a record; 0 when the record leaves it out.</summary>
		public static int Int(JsonData record, string key)
		{
			return record.ContainsKey(key) ? (int)record[key] : 0;
		}

		/// <summary>The character's equipment, with its nine slots empty at first.</summary>
		public JsonData Equipment(int characterId)
		{
			JsonData equipment;
			if (!Equipments.TryGetValue(characterId, out equipment))
			{
				equipment = StandInServer.Obj();
				for (int point = 1; point < SlotKeys.Length; point++)
				{
					var slot = StandInServer.Obj();
					slot["mainCharacterItem"] = null;
					slot["subCharacterItems"] = new JsonData();
					slot["subCharacterItems"].SetJsonType(JsonType.Array);
					equipment[SlotKeys[point]] = slot;
				}
				Equipments[characterId] = equipment;
			}
			return equipment;
		}

		/// <summary>Gives the character the items of a list ("masterItemCode", "amount"), wearing those marked "worn".</summary>
		public void Outfit(int characterId, JsonData list)
		{
			var equipment = Equipment(characterId);
			foreach (JsonData entry in list)
			{
				int code = (int)entry["masterItemCode"];
				var item = GiveItem(characterId, code, (int)entry["amount"]);
				if (entry.ContainsKey("worn") && (bool)entry["worn"])
				{
					equipment[SlotKey(Int(MasterRow("ItemTable", code), "attachPoint"))]["mainCharacterItem"] = item;
				}
			}
		}
	}
}
