/*
 * Holds one purchasable product from billing master data: store product id, price as a display
 * string, description and icon path. Create copies the keys present and leaves the others null.
 * CreateList maps a JSON array through Create.
 */
using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>課金マスター情報</summary>
	[System.Serializable]
	public class MasterBillingInfo
	{
		public string ProductId { get; set; }
		public string StorePrice { get; set; }
		public string Description { get; set; }
		public string IconPath { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static MasterBillingInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new MasterBillingInfo();
			JsonData v;
			if (jsonData.TryGetValue("productId", out v)) instance.ProductId = (string)v;
			// The price stays text and is never parsed to a number here.
			if (jsonData.TryGetValue("storePrice", out v)) instance.StorePrice = (string)v;
			if (jsonData.TryGetValue("description", out v)) instance.Description = (string)v;
			if (jsonData.TryGetValue("iconPath", out v)) instance.IconPath = (string)v;
			return instance;
		}

		public static List<MasterBillingInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<MasterBillingInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
