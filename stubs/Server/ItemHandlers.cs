// Stands in for the game server's equipment: lock, sale, equipment changes and avatar parts.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class StandInServer
	{
		List<JsonData> ItemsOf(Call call)
		{
			int characterId = (int)call.Args["characterId"];
			return State.CharacterItems.FindAll(item => (int)item["characterId"] == characterId);
		}

		/// <summary>The character's item by id; another's or an unknown id is refused.</summary>
		JsonData ItemOf(Call call, int id)
		{
			var item = ItemsOf(call).Find(i => (int)i["id"] == id);
			if (item == null) throw new RpcError("ERROR", 100, "アイテムが見つかりません");
			return item;
		}

		int AttachPoint(JsonData item)
		{
			return State.Int(State.MasterRow("ItemTable", (int)item["masterItemCode"]), "attachPoint");
		}

		bool IsWorn(JsonData equipment, JsonData item)
		{
			foreach (string key in equipment.Keys)
			{
				var slot = equipment[key];
				if (slot["mainCharacterItem"] == item) return true;
				for (int i = 0; i < slot["subCharacterItems"].Count; i++)
				{
					if (slot["subCharacterItems"][i] == item) return true;
				}
			}
			return false;
		}

		[Route("/items/lock")]
		JsonData SwitchLockCharacterEquipment(Call call)
		{
			var item = ItemOf(call, (int)call.Args["characterItemId"]);
			item["locked"] = !(bool)item["locked"];
			var reply = Obj();
			reply["characterItemInfo"] = item;
			return reply;
		}

		/// <summary>Sells unlocked items that are not worn for half their gold each.</summary>
		[Route("/items/sell")]
		JsonData SellCharacterEquipment(Call call)
		{
			var equipment = State.Equipment((int)call.Args["characterId"]);
			var ids = call.Args["characterItemIds"];
			var sold = new List<JsonData>();
			int price = 0;
			for (int i = 0; i < ids.Count; i++)
			{
				var item = ItemOf(call, (int)ids[i]);
				if ((bool)item["locked"] || IsWorn(equipment, item)) throw new RpcError("ERROR", 101, "ロック中または装備中のアイテムは売却できません");
				price += State.Int(State.MasterRow("ItemTable", (int)item["masterItemCode"]), "gold") / 2;
				sold.Add(item);
			}
			sold.ForEach(item => State.CharacterItems.Remove(item));
			call.User["gold"] = (int)call.User["gold"] + price;
			var reply = Obj();
			reply["price"] = price;
			reply["characterEquipmentInfo"] = equipment;
			return reply;
		}

		/// <summary>Wears the items given as main and sub items, each on its own slot; hair and face stay.</summary>
		[Route("/characters/equipment/change")]
		JsonData ChangeCharacterEquipment(Call call)
		{
			var equipment = State.Equipment((int)call.Args["characterId"]);
			for (int point = 1; point <= 7; point++)
			{
				equipment[State.SlotKey(point)]["mainCharacterItem"] = null;
				equipment[State.SlotKey(point)]["subCharacterItems"] = Array(new JsonData[0]);
			}
			var mainIds = call.Args["mainCharacterItemIds"];
			for (int i = 0; i < mainIds.Count; i++)
			{
				var item = ItemOf(call, (int)mainIds[i]);
				equipment[State.SlotKey(AttachPoint(item))]["mainCharacterItem"] = item;
			}
			var subIds = call.Args["subCharacterItemIds"];
			for (int i = 0; i < subIds.Count; i++)
			{
				var item = ItemOf(call, (int)subIds[i]);
				equipment[State.SlotKey(AttachPoint(item))]["subCharacterItems"].Add(item);
			}
			var reply = Obj();
			reply["characterEquipmentInfo"] = equipment;
			return reply;
		}

		[Route("/avatar_customize/list")]
		JsonData ListAvatarCustomizeByAttachPoint(Call call)
		{
			int attachPoint = (int)call.Args["attachPoint"];
			var reply = Obj();
			reply["characterItems"] = Array(ItemsOf(call).FindAll(item => AttachPoint(item) == attachPoint));
			return reply;
		}

		/// <summary>Wears an avatar part; id 0 goes back to the default part.</summary>
		[Route("/avatar_customize/change")]
		JsonData ChangeAvatarCustomize(Call call)
		{
			var equipment = State.Equipment((int)call.Args["characterId"]);
			int id = (int)call.Args["characterItemId"];
			equipment[State.SlotKey((int)call.Args["attachPoint"])]["mainCharacterItem"] = id == 0 ? null : ItemOf(call, id);
			var reply = Obj();
			reply["characterEquipmentInfo"] = equipment;
			return reply;
		}
	}
}
