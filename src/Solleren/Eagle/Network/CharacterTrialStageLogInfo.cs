/*
 * Holds one character's progress on a trial stage, read from server JSON. Create fills an instance
 * key by key and leaves any missing key at its default (0 or null). CreateList applies Create to
 * each element of a JSON array.
 */
using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>キャラクターの試練ステージ進捗</summary>
	[System.Serializable]
	public class CharacterTrialStageLogInfo
	{
		public int CharacterId { get; set; }
		public int TrialEventRound { get; set; }
		public int TrialEventStageNumber { get; set; }
		public string State { get; set; }

		/// <summary>
		/// Create starts from this empty instance, so every key it does not find keeps its default.
		/// </summary>
		public CharacterTrialStageLogInfo()
		{
		}

		public CharacterTrialStageLogInfo(int characterId, int trialEventCode, int trialEventRound, int trialEventStageNumber, string state)
		{
			CharacterId = characterId;
			TrialEventRound = trialEventRound;
			TrialEventStageNumber = trialEventStageNumber;
			State = state;
		}

		/// <summary>JSONデータからの作成</summary>
		public static CharacterTrialStageLogInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new CharacterTrialStageLogInfo();
			JsonData v;
			if (jsonData.TryGetValue("characterId", out v)) instance.CharacterId = (int)v;
			if (jsonData.TryGetValue("trialEventRound", out v)) instance.TrialEventRound = (int)v;
			if (jsonData.TryGetValue("trialEventStageNumber", out v)) instance.TrialEventStageNumber = (int)v;
			if (jsonData.TryGetValue("state", out v)) instance.State = (string)v;
			return instance;
		}

		public static List<CharacterTrialStageLogInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<CharacterTrialStageLogInfo>();
			// Each Create result is added as is, so the list always has jsonData.Count entries. A
			// null input gives null, not an empty list.
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
