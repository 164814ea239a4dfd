// Stands in for the game server's database: each user's flags, and a character's stamina.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		/// <summary>Each user's flags by user id, as a list of {key, value}.</summary>
		public Dictionary<int, JsonData> UserFlags { get; } = new Dictionary<int, JsonData>();

		/// <summary>A character's stamina now: the counted stamina and one point back every 120 seconds since staminaUpdatedAt, up to the maximum.</summary>
		public static int StaminaNow(JsonData character)
		{
			int stamina = Int(character, "stamina"), max = Int(character, "maxStamina");
			if (stamina >= max || !character.ContainsKey("staminaUpdatedAt")) return stamina;
			return System.Math.Min(max, stamina + (int)((System.DateTime.Now - System.DateTime.Parse((string)character["staminaUpdatedAt"])).TotalSeconds / 120));
		}

		/// <summary>Spends a start's stamina from the stamina now and counts it from now; short stamina is an error.</summary>
		public static void SpendStamina(JsonData character, int cost)
		{
			int stamina = StaminaNow(character);
			if (stamina < cost)
			{
				throw new RpcError("STAMINA", 10, "スタミナが足りません");
			}
			character["stamina"] = stamina - cost;
			character["staminaUpdatedAt"] = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
		}
	}
}
