using System.Linq;
using Solleren.Eagle.Network;

/// <summary>
/// The result of a trial stage played on the golf course: the trial event's clear conditions
/// checked in their order (strokes and play points, rings, time limit, the boss), the trophies
/// (conditions met) and the time the player took.
/// </summary>
public class TrialStageResultData : TrialEventStageResultData
{
	public int achievedTrophyCount;
	public float clearTime;

	public TrialStageResultData(HoleRecord holeRecord, CharacterHoleInfo holeInfo, HoleRingRoot holeRingRoot, CountDownTimer timer)
		: base(holeInfo.GetTrialStage())
	{
		CheckHoleRecord(holeRecord);
		CheckClearConditionHoleRing(holeRingRoot);
		CheckClearConditionTimeLimit(timer);
		CheckReplayBattleResult(holeRecord, holeInfo.PlayRecordInfo);
		achievedTrophyCount = conditionResults.Count(result => result.isAchieved);
		clearTime = timer != null ? timer.ElapsedTime : 0f;
	}

	public void SetFinishStageResult(int rewardGold, int rewardGachaPoint)
	{
		this.rewardGold = rewardGold;
		this.rewardGachaPoint = rewardGachaPoint;
	}
}
