/*
 * Fetches tournament rankings for the current event and point type when the component starts,
 * caches the returned list, and rebuilds the table of ranking cards from it. OnEnable redraws from
 * the cache once a fetch has completed, without fetching again. SetCards clears the table, skips
 * entries with character id 0, sorts by value descending and numbers ranks from 1, using a
 * separate prefab for the player's own character.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Solleren;
using Solleren.IteratorTasks;
using Solleren.UI;
using Solleren.Eagle.Network;

/// <summary>
/// 対抗戦ランキング表示
/// </summary>
public class BattleEventMemberRanking : MonoBehaviour
{
	// -----------------------
	//  SerializeField
	// -----------------------

	/// <summary> カードPrefab </summary>
	[SerializeField]
	GameObject cardPrefab;


	/// <summary> 自キャラカードPrefab </summary>
	[SerializeField]
	GameObject selfCardPrefab;


	/// <summary> カード配置先 </summary>
	[SerializeField]
	UITable table;

	/// <summary> ポイント種別 </summary>
	[SerializeField]
	TOURNAMENT_POINT_TYPE pointType;

	// -----------------------
	//  private
	// -----------------------

	/// <summary> 蓄積したスコア </summary>
	List<EventScoreInfo> cachedScores = null;

	// -----------------------
	//  MonoBehaviour methods
	// -----------------------

	void Start()
	{
		ReloadRanking();
	}

	void OnEnable()
	{
		if (cachedScores != null)
		{
			SetCards(cachedScores);
		}
	}

	// -----------------------
	//  private methods
	// -----------------------

	void ReloadRanking()
	{
		var webAPIManager = WebAPIManager.GetInstance(); 
		var webAPI = webAPIManager.WebAPI;
		var task = webAPI.Interface.ListTournamentRankingsAsync(
				webAPIManager.CharacterInfo.Id, EventTable.CurrentEvent.code, (int)pointType)
			.OnComplete((t) =>
					{
						// The cache and cards change only on completion, so earlier cards stay if
						// the request does not complete.
						if (t.IsCompleted)
						{
							cachedScores = t.Result.Rankings;
							SetCards(cachedScores);
						}
					});
		webAPI.StartTask(task, ReloadRanking, true);
	}

	void SetCards(List<EventScoreInfo> scores)
	{
		foreach (Transform child in table.children)
		{
			NGUITools.Destroy(child.gameObject);
		}
		var webAPIManager = WebAPIManager.GetInstance(); 
		var selfId = webAPIManager.CharacterInfo.Id;
		var list = new List<RankingEntityInfo>();
		foreach (var s in scores)
		{
			if (s.CharacterId == 0)
			{
				continue;
			}
			var data = new RankingEntityInfo();
			// This rank is overwritten after sorting.
			data.Rank = 1;
			data.EntityId = s.CharacterId;
			data.Name = s.Name;
			data.Value1 = s.Value;
			list.Add(data);
		}
		// Sorting is stable and ranks are consecutive, so values 50, 50, 30 give ranks 1, 2, 3
		// with ties in server order.
		list = list.OrderByDescending((a) => a.Value1).ToList();
		int rank = 1;
		foreach (var l in list)
		{
			l.Rank = rank++;
			bool isSelf = (l.EntityId == selfId);
			var card = table.gameObject.AddChild(isSelf ? selfCardPrefab : cardPrefab).GetComponent<RankingCard>();
			card.Setup(l, RANKING_TYPE.TEAM_EVENT, RANKING_GROUP_TYPE.WITHIN_TEAM);
		}
		// Makes the UITable lay out the newly added cards.
		table.repositionNow = true;
	}
}
