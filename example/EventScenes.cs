// What the event top and its member ranking scenes hold besides their controllers.
using System.Collections.Generic;
using LitJson;
using Server;
using Solleren.Eagle.Network;
using UnityEngine;

namespace Example
{
	public static class EventScenes
	{
		/// <summary>
		/// Holds the seed's event now; the player (the first character) and two team mates have scores
		/// of its point type.
		/// </summary>
		public static void HoldEvent(State state)
		{
			int code = (int)state.HoldEvent()["code"];
			var player = state.Characters[0];
			player["guildId"] = 1;
			player["guildMembershipType"] = (int)GUILD_MEMBERSHIP_TYPE.MASTER;
			state.AddEventScore(code, 41, (int)player["id"], 250);
			foreach (var mate in new[] { "Aki", "Ren" })
			{
				var character = JsonMapper.ToObject("{\"gender\": 2, \"guildId\": 1}");
				character["id"] = state.NextId();
				character["name"] = mate;
				state.Characters.Add(character);
				state.AddEventScore(code, 41, (int)character["id"], mate == "Aki" ? 400 : 250);
			}
		}

		/// <summary>
		/// The event top's reward views by points and its buttons: the web page, the member ranking and
		/// the battle; the rank reward's clear stamp waits hidden, the web page's prefab out of sight.
		/// </summary>
		public static void Event(GameObject root)
		{
			ShopScenes.AddCamera(root);
			var hud = root.GetComponent<EventHUD>();
			((GameObject)Prefabs.Field(Prefabs.Field(hud, "eventRewardItemView"), "clearStamp")).SetActive(false);
			Prefabs.Hide(hud, "noticeWebPanelPrefab");
			var views = (List<EventRewardItemView>)Prefabs.Field(hud, "eventRewardItemViews");
			for (int i = 1; i <= 3; i++)
			{
				views.Add(EngineHost.AddSceneComponent<EventRewardItemView>(Prefabs.Child(root.transform, "reward" + i).gameObject));
			}
			Prefabs.Button(Prefabs.Child(root.transform, "detailButton").gameObject, root, "OnDetailButton");
			Prefabs.Button((GameObject)Prefabs.Field(hud, "teamRankingButton"), root, "OnTeamRankingButton");
			Prefabs.Button((GameObject)Prefabs.Field(hud, "battleStartButton"), root, "LoadReplayCourseSelect");
		}

		/// <summary>
		/// The member ranking's row, a prefab out of sight, whose name button opens the member's
		/// profile, and a second page with the members as cards (BattleEventMemberRanking, set to the
		/// seed event's point type, its card prefabs out of sight), which a button opens in place of the rows.
		/// </summary>
		public static void EventRanking(GameObject root)
		{
			ShopScenes.AddCamera(root);
			var hud = root.GetComponent<EventRankingHUD>();
			var row = ((GameObject)Prefabs.Field(hud, "memberLabelPrefab")).GetComponent<EventMemberLabel>();
			Prefabs.Button(((Component)Prefabs.Field(row, "NameButton")).gameObject, row.gameObject, "OnShowProfile");
			Prefabs.Hide(hud, "memberLabelPrefab");
			var cards = Prefabs.Child(root.transform, "cardsPage").gameObject;
			cards.SetActive(false);
			var ranking = EngineHost.AddSceneComponent<BattleEventMemberRanking>(cards);
			Prefabs.Set(ranking, "pointType", (TOURNAMENT_POINT_TYPE)41);
			Prefabs.Hide(ranking, "cardPrefab", "selfCardPrefab");
			var button = EngineHost.AddSceneComponent<SetActiveButton>(Prefabs.Child(root.transform, "cardsButton").gameObject);
			((List<GameObject>)Prefabs.Field(button, "SetActiveObjectList")).Add(cards);
			((List<GameObject>)Prefabs.Field(button, "SetInactiveObjectList")).Add(((Component)Prefabs.Field(hud, "memberListTable")).gameObject);
		}
	}
}
