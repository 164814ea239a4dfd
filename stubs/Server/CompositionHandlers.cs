// Stands in for the game server's composition and enchant: the materials used up, the base levelled or enchanted by the composition master's rules, the gold taken.
using System;
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class StandInServer
	{
		static readonly Random enchantRandom = new Random();

		JsonData ItemMaster(JsonData item)
		{
			return State.MasterRow("ItemTable", (int)item["masterItemCode"]);
		}

		/// <summary>The rules of a rarity: a row of the client's composition master.</summary>
		JsonData CompositionRule(JsonData itemMaster)
		{
			return State.MasterRow("CompositionTable", State.Int(itemMaster, "rarity"));
		}

		/// <summary>Takes the gold; short gold is refused.</summary>
		void PayGold(Call call, int gold)
		{
			if ((int)call.User["gold"] < gold) throw new RpcError("ERROR", 110, "ゴールドが足りません");
			call.User["gold"] = (int)call.User["gold"] - gold;
		}

		JsonData ComposedItemReply(Call call, JsonData item)
		{
			var reply = Obj();
			reply["characterItemInfo"] = item;
			reply["characterEquipmentInfo"] = State.Equipment((int)call.Args["characterId"]);
			return reply;
		}

		/// <summary>
		/// Uses up the materials for the base's rarity's gold each. Each gives its rarity's experience,
		/// half again on a base of its attach point, and a skill level when it has the base's skill; a
		/// level takes the level times the base's rarity's level experience, up to the level cap.
		/// </summary>
		[Route("/items/combine")]
		JsonData CombineEquipment(Call call)
		{
			var item = ItemOf(call, (int)call.Args["baseCharacterItemId"]);
			var master = ItemMaster(item);
			var ids = call.Args["materialCharacterItemIds"];
			var materials = new List<JsonData>();
			for (int i = 0; i < ids.Count; i++) materials.Add(ItemOf(call, (int)ids[i]));
			var rule = CompositionRule(master);
			PayGold(call, State.Int(rule, "gold") * materials.Count);
			int exp = State.Int(item, "experience");
			foreach (var material in materials)
			{
				var materialMaster = ItemMaster(material);
				int gain = State.Int(CompositionRule(materialMaster), "exp");
				exp += State.Int(materialMaster, "attachPoint") == State.Int(master, "attachPoint") ? gain * 3 / 2 : gain;
				if (State.Int(master, "skillCode") > 0 && State.Int(materialMaster, "skillCode") == State.Int(master, "skillCode"))
				{
					item["skillLevel"] = (int)item["skillLevel"] + 1;
				}
				State.CharacterItems.Remove(material);
			}
			int level = (int)item["level"], cap = State.Int(master, "maxLevel"), levelExp = State.Int(rule, "level_exp");
			while (level < cap && exp >= levelExp * level)
			{
				exp -= levelExp * level;
				level++;
			}
			item["level"] = level;
			item["experience"] = level < cap ? exp : 0;
			return ComposedItemReply(call, item);
		}

		/// <summary>
		/// Gives a base of rarity 5 or more at its level cap, not a club or accessory, one parameter at
		/// random (1 skill power ... 5 stability) from its rarity's range, for its rarity's enchant gold;
		/// a material of its rarity, neither locked nor worn, is used up.
		/// </summary>
		[Route("/items/enchant")]
		JsonData EnchantEquipment(Call call)
		{
			var item = ItemOf(call, (int)call.Args["baseCharacterItemId"]);
			var material = ItemOf(call, (int)call.Args["materialCharacterItemId"]);
			var master = ItemMaster(item);
			int rarity = State.Int(master, "rarity"), attachPoint = State.Int(master, "attachPoint");
			if (rarity < 5 || attachPoint == 6 || attachPoint == 7 || (int)item["level"] < State.Int(master, "maxLevel"))
			{
				throw new RpcError("ERROR", 111, "このアイテムは強化できません");
			}
			if (material == item || State.Int(ItemMaster(material), "rarity") != rarity || (bool)material["locked"]
				|| IsWorn(State.Equipment((int)call.Args["characterId"]), material))
			{
				throw new RpcError("ERROR", 112, "このアイテムは素材にできません");
			}
			var rule = CompositionRule(master);
			PayGold(call, State.Int(rule, "enchant_gold"));
			int type = enchantRandom.Next(1, 6);
			string range = type == 1 ? "skill_enchant_" : "enchant_";
			item["enchantType"] = type;
			item["enchantValue"] = enchantRandom.Next(State.Int(rule, range + "min"), State.Int(rule, range + "max") + 1);
			State.CharacterItems.Remove(material);
			return ComposedItemReply(call, item);
		}
	}
}
