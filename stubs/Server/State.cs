// Stands in for the game server's database: users, characters and the seed's data, in memory.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	/// <summary>
	/// The server's state. Records are JSON objects in the shape the API sends them (camelCase keys),
	/// plus the server's own keys (loginId, userId). An area adds its collections in a partial file.
	/// </summary>
	public partial class State
	{
		int lastId;

		public JsonData Seed { get; private set; }

		/// <summary>Every call answers with a maintenance error while this is set.</summary>
		public bool Maintenance { get; set; }

		public List<JsonData> Users { get; private set; }
		public List<JsonData> Characters { get; private set; }
		public Dictionary<int, JsonData> Equipments { get; private set; }
		public Dictionary<string, JsonData> Sessions { get; private set; }
		public JsonData Features { get; private set; }

		/// <summary>The asset bundles by path, as the seed holds them.</summary>
		public IDictionary<string, JsonData> Bundles { get; private set; }

		public State(JsonData seed)
		{
			Seed = seed;
			Users = new List<JsonData>();
			Characters = new List<JsonData>();
			Equipments = new Dictionary<int, JsonData>();
			Sessions = new Dictionary<string, JsonData>();
			Features = seed["features"];
			Bundles = new Dictionary<string, JsonData>();
			foreach (var path in seed["bundles"].Keys) Bundles[path] = seed["bundles"][path];
		}

		public int NextId()
		{
			return ++lastId;
		}

		/// <summary>The record whose key has the value, or null.</summary>
		public static JsonData Find(List<JsonData> records, string key, int value)
		{
			return records.Find(record => (int)record[key] == value);
		}
	}
}
