using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>ナイトメアランキング情報</summary>
	[System.Serializable]
	public class NightmareStageRecordInfo
	{
		/// <summary>JSONデータからの作成</summary>
		public static NightmareStageRecordInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			return new NightmareStageRecordInfo();
		}

		public static List<NightmareStageRecordInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<NightmareStageRecordInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
