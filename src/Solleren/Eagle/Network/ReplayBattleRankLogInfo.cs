/*
 * Create reads no fields: null JSON gives null, and any other value a new empty instance.
 */
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>リプレイバトルランキングログ情報</summary>
	[System.Serializable]
	public class ReplayBattleRankLogInfo
	{
		/// <summary>JSONデータからの作成</summary>
		public static ReplayBattleRankLogInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			return new ReplayBattleRankLogInfo();
		}
	}
}
