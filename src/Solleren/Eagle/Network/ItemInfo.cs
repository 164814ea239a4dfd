/*
 * Turns JSON into an instance with no data: null gives null, and anything else a new empty
 * ItemInfo.
 */
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>プレゼントBOXに追加されたアイテム情報</summary>
	[System.Serializable]
	public class ItemInfo
	{
		/// <summary>JSONデータからの作成</summary>
		public static ItemInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			return new ItemInfo();
		}
	}
}
