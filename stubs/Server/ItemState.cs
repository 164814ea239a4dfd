// Stands in for the game server's item records: the characters' items.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		/// <summary>The characters' items, in the shape the API sends them, with their "characterId".</summary>
		public List<JsonData> CharacterItems { get; } = new List<JsonData>();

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
	}
}
