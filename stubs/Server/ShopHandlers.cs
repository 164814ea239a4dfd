// Stands in for the game server's items, item shop, CP shop (the store's receipts) and trade shop.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class StandInServer
	{
		JsonData CharacterItem(Call call)
		{
			int id = (int)call.Args["characterItemId"];
			var item = State.CharacterItems.Find(record => (int)record["id"] == id && (int)record["characterId"] == (int)call.Args["characterId"]);
			if (item == null) throw new RpcError("ITEM", 1, "アイテムがありません");
			return item;
		}

		/// <summary>One unit of the item is gone; the item goes with the last.</summary>
		void TakeOne(JsonData item)
		{
			item["amount"] = (int)item["amount"] - 1;
			if ((int)item["amount"] <= 0) State.CharacterItems.Remove(item);
		}

		[Route("/items/list")]
		JsonData ListCharacterItems(Call call)
		{
			int characterId = (int)call.Args["characterId"];
			var reply = Obj();
			reply["items"] = Array(State.CharacterItems.FindAll(item => (int)item["characterId"] == characterId));
			return reply;
		}

		/// <summary>Sells one unit for half the item's gold.</summary>
		[Route("/items/consumables/sell")]
		JsonData SellCharacterItem(Call call)
		{
			var item = CharacterItem(call);
			int price = State.Int(State.MasterRow("ItemTable", (int)item["masterItemCode"]), "gold") / 2;
			call.User["gold"] = (int)call.User["gold"] + price;
			TakeOne(item);
			var reply = Obj();
			reply["price"] = price;
			return reply;
		}

		/// <summary>Uses one unit: a stamina item restores points or a percent of the maximum, up to it.</summary>
		[Route("/items/consumables/use")]
		JsonData UseCharacterItem(Call call)
		{
			var item = CharacterItem(call);
			var master = State.MasterRow("ItemTable", (int)item["masterItemCode"]);
			var character = Character(call);
			int max = State.Int(character, "maxStamina");
			int value = State.Int(master, "resultValue");
			int restored = State.Int(master, "resultType") == 1 ? value : State.Int(master, "resultType") == 2 ? max * value / 100 : 0;
			character["stamina"] = System.Math.Min(max, State.StaminaNow(character) + restored);
			character["staminaUpdatedAt"] = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
			TakeOne(item);
			var reply = Obj();
			reply["characterInfo"] = character;
			return reply;
		}

		/// <summary>Buys a lineup with CP, refused when short: its items, or for a storage extension the storage.</summary>
		[Route("/shop/buy")]
		JsonData BuyShopItem(Call call)
		{
			var lineup = State.MasterRow("ItemLineupTable", (int)call.Args["lineupCode"]);
			int cp = (int)call.User["cp"];
			if (cp < (int)lineup["cp"]) throw new RpcError("NOT_ENOUGH_CP", 101, "CPが足りません");
			var character = Character(call);
			int amount = (int)lineup["amount"];
			var items = new List<JsonData>();
			if (State.Int(State.MasterRow("ItemTable", (int)lineup["master_item_code"]), "resultType") == 10)
			{
				int buyable = State.Int(character, "buyableStorage");
				if (buyable <= 0) throw new RpcError("STORAGE", 102, "これ以上倉庫を拡張できません");
				character["maxStorage"] = State.Int(character, "maxStorage") + amount;
				character["buyableStorage"] = System.Math.Max(0, buyable - amount);
			}
			else
			{
				items.Add(State.GiveItem((int)character["id"], (int)lineup["master_item_code"], amount));
			}
			call.User["cp"] = cp - (int)lineup["cp"];
			var reply = Obj();
			reply["characterItems"] = Array(items);
			reply["userInfo"] = call.User;
			reply["characterInfo"] = character;
			return reply;
		}

		[Route("/billings/list")]
		JsonData ListBillings(Call call)
		{
			var reply = Obj();
			reply["billings"] = State.Seed["billings"];
			return reply;
		}

		/// <summary>Grants a store receipt's CP, once: an unknown product or a receipt used before is refused.</summary>
		[Route("/billings/android/consume")]
		JsonData ConsumeAndroidReceipt(Call call)
		{
			var receipt = JsonMapper.ToObject((string)call.Args["receipt"]);
			string productId = (string)receipt["productId"];
			JsonData billing = null;
			foreach (JsonData row in State.Seed["billings"])
			{
				if ((string)row["productId"] == productId) billing = row;
			}
			if (billing == null || !State.ConsumedReceipts.Add((string)receipt["orderId"])) throw new RpcError("RECEIPT", 103, "このレシートは使えません");
			call.User["cp"] = (int)call.User["cp"] + (int)billing["cp"];
			var reply = Obj();
			reply["status"] = 0;
			reply["productId"] = productId;
			reply["userInfo"] = call.User;
			return reply;
		}

		[Route("/trade_shop/log")]
		JsonData ListTradeShopLog(Call call)
		{
			int characterId = (int)call.Args["characterId"];
			var codes = new List<JsonData>();
			foreach (var log in State.TradeLogs.FindAll(log => (int)log["characterId"] == characterId)) codes.Add(log["lineupCode"]);
			var reply = Obj();
			reply["transactionLogs"] = Array(codes);
			return reply;
		}

		/// <summary>Trades EP and rare EP for a lineup's item, refused when either is short.</summary>
		[Route("/trade_shop/buy")]
		JsonData BuyTradeShop(Call call)
		{
			var lineup = State.MasterRow("TradeShopLineupTable", (int)call.Args["lineupCode"]);
			int ep = (int)call.User["ep"], rareEp = (int)call.User["rareEp"];
			if (ep < (int)lineup["ep"] || rareEp < (int)lineup["rare_ep"]) throw new RpcError("NOT_ENOUGH_EP", 104, "EPが足りません");
			call.User["ep"] = ep - (int)lineup["ep"];
			call.User["rareEp"] = rareEp - (int)lineup["rare_ep"];
			int characterId = (int)call.Args["characterId"];
			var log = Obj();
			log["characterId"] = characterId;
			log["lineupCode"] = lineup["code"];
			State.TradeLogs.Add(log);
			var reply = Obj();
			reply["characterItems"] = State.GiveItem(characterId, (int)lineup["master_item_code"], 1);
			reply["userInfo"] = call.User;
			return reply;
		}
	}
}
