using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The trial stage's objectives on the golf course: the trial event's list (play points, rings)
/// and, a line each in the objective label, the time left and the shot objectives, marked once a
/// shot meets or misses them.
/// </summary>
public class TrialStageObjectiveListUI : TrialEventObjectiveListUI
{
	[SerializeField]
	private UILabel objectiveLabel;

	private class ShotObjective
	{
		public string text;
		public Predicate<ShotRecord> match;
		public string mark;
	}

	private readonly List<ShotObjective> shotObjectives = new List<ShotObjective>();
	private CountDownTimer timer;
	private HoleRecord holeRecord;
	private int finishedShotCount;

	public void AddTimeLimit(CountDownTimer timer, float seconds)
	{
		timer.SetupTimer(seconds);
		this.timer = timer;
	}

	public void AddShotDistance(float yards)
	{
		AddShotObjective(TextManager.Format("TRIAL_STAGE_OBJECTIVE_SHOT_DISTANCE", yards), shot => Eagle.Extensions.MeterToYard(shot.ShotDistance) >= yards, "○");
	}

	public void AddNoBunker()
	{
		AddShotObjective(TextManager.GetString("TRIAL_STAGE_OBJECTIVE_NO_BUNKER"), shot => GroundTypeHelper.IsBunkerGround(shot.GroundType), "×");
	}

	public void AddFairwayKeep()
	{
		AddShotObjective(TextManager.GetString("TRIAL_STAGE_OBJECTIVE_FAIRWAY_KEEP"),
			shot => !GroundTypeHelper.IsFairwayGround(shot.GroundType) && shot.GroundType != GroundType.Green && shot.GroundType != GroundType.FairwayGreen && shot.GroundType != GroundType.Cup, "×");
	}

	public void AddAllNiceShot()
	{
		AddShotObjective(TextManager.GetString("TRIAL_STAGE_OBJECTIVE_ALL_NICE_SHOT"), shot => shot.ShotImpactType != ShotImpactType.NiceShot, "×");
	}

	void AddShotObjective(string text, Predicate<ShotRecord> match, string mark)
	{
		shotObjectives.Add(new ShotObjective { text = text, match = match, mark = mark });
	}

	/// <summary>
	/// Takes the hole's record after a shot is hit (its ball still flying) and after it rests: the
	/// play points so far, and the shots that have come to rest.
	/// </summary>
	public void UpdateObjective(HoleRecord holeRecord, bool isShotFinished)
	{
		this.holeRecord = holeRecord;
		finishedShotCount = isShotFinished ? holeRecord.StrokeCount : holeRecord.StrokeCount - 1;
		CurrentPlayPoint = holeRecord.GetPlayPoints();
	}

	void Update()
	{
		var lines = new List<string>();
		if (timer != null)
		{
			lines.Add(TextManager.Format("TRIAL_STAGE_OBJECTIVE_TIME_LIMIT", Mathf.Max(0f, timer.RemainTime).ToString("F0")));
		}
		foreach (var objective in shotObjectives)
		{
			bool matched = false;
			for (int i = 0; i < finishedShotCount; i++)
			{
				var shot = holeRecord.GetShotRecord(i);
				matched |= shot.IsPlayerShot && objective.match(shot);
			}
			lines.Add(objective.text + (matched ? " " + objective.mark : string.Empty));
		}
		objectiveLabel.text = string.Join("\n", lines.ToArray());
	}
}
