using System;
using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>キャラクターアイテム情報</summary>
	[System.Serializable]
	public class CharacterItemInfo
	{
		public int Id { get; set; }
		public int MasterItemCode { get; set; }
		public int Level { get; set; }
		public int SkillLevel { get; set; }
		public bool Locked { get; set; }
		public int Amount { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static CharacterItemInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new CharacterItemInfo();
			JsonData v;
			if (jsonData.TryGetValue("id", out v)) instance.Id = (int)v;
			if (jsonData.TryGetValue("masterItemCode", out v)) instance.MasterItemCode = (int)v;
			if (jsonData.TryGetValue("level", out v)) instance.Level = (int)v;
			if (jsonData.TryGetValue("skillLevel", out v)) instance.SkillLevel = (int)v;
			if (jsonData.TryGetValue("locked", out v)) instance.Locked = (bool)v;
			if (jsonData.TryGetValue("amount", out v)) instance.Amount = (int)v;
			return instance;
		}

		public static List<CharacterItemInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<CharacterItemInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}

		public ITEM_DATA GetItemData()
		{
			return MasterDataManager.Instance.GetItemData(MasterItemCode);
		}

		/// <summary>An item that is not worn: it is used up and held as an amount.</summary>
		public bool IsConsumable()
		{
			return GetItemData().attachPoint == 0;
		}

		/// <summary>The selected character's items, from the server.</summary>
		public static void LoadItems(Action<List<CharacterItemInfo>> onLoaded)
		{
			var webAPI = WebAPIManager.GetInstance();
			webAPI.WebAPI.StartTask(
				webAPI.WebAPI.Interface.ListCharacterItemsAsync(webAPI.CharacterInfo.Id).OnComplete(t => {
					if (t.IsCompleted) onLoaded(t.Result.Items);
				}),
				() => LoadItems(onLoaded),
				true);
		}

		/// <summary>The background sprite of an item's icon, by its rarity.</summary>
		public static string GetIconBackgroundSpriteName(ITEM_DATA itemData)
		{
			return "Bg icon_rank" + itemData.rarity;
		}
	}
}
