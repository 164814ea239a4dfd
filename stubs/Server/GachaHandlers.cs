// Stands in for the game server's gachas: draws from a gacha's lineup, box gachas and the draw log.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace Server
{
	public partial class StandInServer
	{
		const int GachaLogPageSize = 11;
		const int Rarities = 7;
		readonly Random gachaRandom = new Random();

		/// <summary>
		/// Takes the draw's cost (refused when short) and draws: from a box what is left in it, else
		/// from the gacha's lineup; gacha points pay for each item, up to the draw count.
		/// </summary>
		[Route("/gachas/execute")]
		JsonData GachaExecute(Call call)
		{
			int characterId = (int)call.Args["characterId"];
			int gachaCode = (int)call.Args["gachaCode"];
			var drawType = State.MasterRow("GachaDrawTypeTable", (int)call.Args["drawTypeCode"]);
			if (drawType == null || (int)drawType["master_gacha_code"] != gachaCode) throw new RpcError("GACHA", 1, "このガチャは引けません");
			string balance = new[] { "gachaPoints", "cp", "raidGachaTickets", "boxGachaTickets" }[(int)drawType["cost_type"] - 1];
			int cost = (int)drawType["cost_value"];
			int have = (int)call.User[balance];
			if (have < cost) throw new RpcError("GACHA", 2, "ガチャを引くための残高が足りません");
			int count = balance == "gachaPoints" ? Math.Min((int)drawType["draw_count"], have / cost) : (int)drawType["draw_count"];
			call.User[balance] = have - (balance == "gachaPoints" ? cost * count : cost);

			var lineup = State.Seed["gachaLineups"][gachaCode.ToString()];
			List<int> box = null;
			if ((int)State.MasterRow("GachaTable", gachaCode)["gacha_type"] == 2)
			{
				box = Box(characterId, gachaCode);
				if (box.Count < count) throw new RpcError("GACHA", 3, "BOXの残りが足りません");
			}
			var items = new JsonData();
			items.SetJsonType(JsonType.Array);
			for (int i = 0; i < count; i++)
			{
				int code;
				if (box != null)
				{
					int at = gachaRandom.Next(box.Count);
					code = box[at];
					box.RemoveAt(at);
				}
				else
				{
					code = (int)lineup[gachaRandom.Next(lineup.Count)];
				}
				items.Add(State.GiveItem(characterId, code, 1));
				var log = Obj();
				log["characterId"] = characterId;
				log["createdAt"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				log["masterGachaDrawTypeCode"] = drawType["code"];
				log["masterItemCode"] = code;
				State.GachaLogs.Add(log);
			}
			var reply = Obj();
			reply["itemList"] = items;
			return reply;
		}

		/// <summary>Per rarity, what the box holds in all and what is left in it.</summary>
		[Route("/gachas/box/status")]
		JsonData BoxGachaStatus(Call call)
		{
			int gachaCode = (int)call.Args["gachaCode"];
			var reply = Obj();
			reply["boxTotal"] = ByRarity(State.Seed["gachaLineups"][gachaCode.ToString()].Cast<JsonData>().Select(code => (int)code));
			reply["boxContents"] = ByRarity(Box((int)call.Args["characterId"], gachaCode));
			return reply;
		}

		/// <summary>Fills the box again.</summary>
		[Route("/gachas/box/reset")]
		JsonData BoxGachaReset(Call call)
		{
			State.BoxGachas.Remove((int)call.Args["characterId"] + "/" + (int)call.Args["gachaCode"]);
			var reply = Obj();
			reply["reset"] = true;
			return reply;
		}

		/// <summary>The character's draws, newest first, a page at a time; a page past the last gives the last.</summary>
		[Route("/gachas/log")]
		JsonData ListGachaLog(Call call)
		{
			int characterId = (int)call.Args["characterId"];
			var logs = State.GachaLogs.Where(log => (int)log["characterId"] == characterId).Reverse().ToList();
			int pages = Math.Max(1, (logs.Count + GachaLogPageSize - 1) / GachaLogPageSize);
			int page = Math.Min(Math.Max(1, (int)call.Args["page"]), pages);
			var gachaLog = new JsonData();
			gachaLog.SetJsonType(JsonType.Array);
			foreach (var log in logs.Skip((page - 1) * GachaLogPageSize).Take(GachaLogPageSize))
			{
				gachaLog.Add(log);
			}
			var reply = Obj();
			reply["gachaLog"] = gachaLog;
			reply["pages"] = pages;
			return reply;
		}

		List<int> Box(int characterId, int gachaCode)
		{
			string key = characterId + "/" + gachaCode;
			List<int> box;
			if (!State.BoxGachas.TryGetValue(key, out box))
			{
				box = State.Seed["gachaLineups"][gachaCode.ToString()].Cast<JsonData>().Select(code => (int)code).ToList();
				State.BoxGachas[key] = box;
			}
			return box;
		}

		JsonData ByRarity(IEnumerable<int> itemCodes)
		{
			var counts = new int[Rarities];
			foreach (int code in itemCodes)
			{
				counts[(int)State.MasterRow("ItemTable", code)["rarity"]]++;
			}
			var list = new JsonData();
			list.SetJsonType(JsonType.Array);
			foreach (int count in counts) list.Add(count);
			return list;
		}
	}
}
