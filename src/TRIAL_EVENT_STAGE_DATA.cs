using System;
using LitJson;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// A row of the trial event stage master: a stage of an event's round, its hole, clear conditions
/// and tee reward. The golf course reads it as TRIAL_STAGE_DATA. The two clear conditions are
/// "Kind@value" ("TimeLimit@60", "HoleRing@HoleRingRoot2", "ShotDistance@250", "NoBunker@", ...).
/// </summary>
[Serializable]
public class TRIAL_EVENT_STAGE_DATA
{
	public int code;
	public int trial_event_code;
	public int round;
	public int stage_number;
	public int master_hole_code;
	public int stamina_cost;
	public Vector3 initial_position;
	public int clear_stroke;
	public int clear_pp;
	public string clear_condition_1;
	public string clear_condition_2;
	/// <summary>The cup position the boss played on; 0 for a stage with no boss.</summary>
	public int max_cup_position;
	public int reward_ep;
	public int reward_rare_ep;

	public bool HasClearStrokeCount { get { return clear_stroke > 0; } }
	public bool HasClearPlayPoint { get { return clear_pp > 0; } }
	public bool HasClearHoleRing { get { return GetClearCondition("HoleRing") != null; } }
	public bool HasClearTimeLimit { get { return GetClearCondition("TimeLimit") != null; } }
	public bool HasClearReplayBattle { get { return max_cup_position > 0; } }

	public string ClearStrokeCountText { get { return TextManager.Format("TRIAL_EVENT_CLEAR_STROKE_COUNT", clear_stroke); } }
	public string ClearPlayPointText { get { return TextManager.Format("TRIAL_EVENT_CLEAR_PLAY_POINT", clear_pp); } }
	public string ClearHoleRingText { get { return TextManager.GetString("TRIAL_EVENT_CLEAR_HOLE_RING"); } }
	public string ClearTimeLimitText { get { return TextManager.Format("TRIAL_EVENT_CLEAR_TIME_LIMIT", GetClearTimeLimitSeconds()); } }
	public string ClearReplayBattleText { get { return TextManager.GetString("TRIAL_EVENT_CLEAR_REPLAY_BATTLE"); } }

	/// <summary>The value of the clear condition of that kind, or null if the stage has none.</summary>
	string GetClearCondition(string kind)
	{
		foreach (var condition in new[] { clear_condition_1, clear_condition_2 })
		{
			if (condition != null && condition.StartsWith(kind + "@"))
			{
				return condition.Substring(kind.Length + 1);
			}
		}
		return null;
	}

	/// <summary>The ring set of the course bundle that the stage's rings are, or null.</summary>
	public string GetClearHoleRingName()
	{
		return GetClearCondition("HoleRing");
	}

	public float GetClearTimeLimitSeconds()
	{
		return HasClearTimeLimit ? float.Parse(GetClearCondition("TimeLimit")) : 0f;
	}

	public float GetClearShotDistanceYards()
	{
		var yards = GetClearCondition("ShotDistance");
		return yards != null ? float.Parse(yards) : 0f;
	}

	public HOLE_DATA GetHoleData()
	{
		return MasterDataManager.Instance.Get<HoleTable>().Get(master_hole_code);
	}

	/// <summary>
	/// Loads the boss's play of the hole on the cup position (a replay data bundle holding its JSON);
	/// null if it cannot be loaded.
	/// </summary>
	public void GetReplayData(int cupPosition, Action<HolePlayRecordInfo> onLoaded)
	{
		AssetLoader.LoadAsync(string.Format("ReplayData/TrialEventStage{0}_{1}", code, cupPosition), AssetKind.ReplayData, load =>
		{
			var text = string.IsNullOrEmpty(load.ErrorMsg) ? load.GetMainAsset() as TextAsset : null;
			onLoaded(text != null ? HolePlayRecordInfo.Create(JsonMapper.ToObject(text.text)) : null);
		});
	}
}
