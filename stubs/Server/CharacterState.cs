// Stands in for the game server's database: the holes each character has unlocked and each user's flags.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		/// <summary>Records {characterId, masterHoleCode, strokeRecord, playPointsRecord}.</summary>
		public List<JsonData> CharacterHoles { get; } = new List<JsonData>();

		/// <summary>Each user's flags by user id, as a list of {key, value}.</summary>
		public Dictionary<int, JsonData> UserFlags { get; } = new Dictionary<int, JsonData>();
	}
}
