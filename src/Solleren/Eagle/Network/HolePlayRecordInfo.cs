using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>ホールのプレイ記録</summary>
	[System.Serializable]
	public partial class HolePlayRecordInfo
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
			if (jsonData.TryGetValue("windDirection", out v)) instance.WindDirection = (float)(double)v;
			if (jsonData.TryGetValue("windForce", out v)) instance.WindForce = (float)(double)v;
			return instance;
		}

		public static List<HolePlayRecordInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<HolePlayRecordInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
