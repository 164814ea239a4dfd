/*
 * Create ignores the JSON's contents: null gives null, and any other value a new, empty instance.
 */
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
	}
}
