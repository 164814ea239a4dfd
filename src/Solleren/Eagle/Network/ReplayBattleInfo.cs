/*
 * Create ignores the JSON's fields: null gives null, and anything else a new empty instance.
 */
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>リプレイバトル情報</summary>
	[System.Serializable]
	public class ReplayBattleInfo
	{
		/// <summary>JSONデータからの作成</summary>
		public static ReplayBattleInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			return new ReplayBattleInfo();
		}
	}
}
