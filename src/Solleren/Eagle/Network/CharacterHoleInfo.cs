using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>キャラクターのコース情報</summary>
	[System.Serializable]
	public class CharacterHoleInfo
	{
		public int CharacterId { get; set; }
		public int MasterHoleCode { get; set; }
		public int? StrokeRecord { get; set; }
		public int? PlayPointsRecord { get; set; }

		/// <summary>The weakest unlocked course's code, as the last login gave it.</summary>
		public static int lastCourseId;

		/// <summary>The codes of the unlocked holes, as the last hole list registered them.</summary>
		public static List<int> GetUnlockedHoleCodes()
		{
			// The key is Hole.sharedKeyUnlockHoleList.
			var holes = global::Eagle.SharedObjectManager.Get("UnlockHoleList") as List<CharacterHoleInfo>;
			return holes == null ? new List<int>() : holes.ConvertAll(hole => hole.MasterHoleCode);
		}

		/// <summary>JSONデータからの作成</summary>
		public static CharacterHoleInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new CharacterHoleInfo();
			JsonData v;
			if (jsonData.TryGetValue("characterId", out v)) instance.CharacterId = (int)v;
			if (jsonData.TryGetValue("masterHoleCode", out v)) instance.MasterHoleCode = (int)v;
			if (jsonData.TryGetValue("strokeRecord", out v)) instance.StrokeRecord = (int?)v;
			if (jsonData.TryGetValue("playPointsRecord", out v)) instance.PlayPointsRecord = (int?)v;
			return instance;
		}

		public static List<CharacterHoleInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<CharacterHoleInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
