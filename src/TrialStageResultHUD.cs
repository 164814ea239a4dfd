using System;
using Solleren.Eagle.Network;

/// <summary>
/// The result HUD of a trial stage played on the golf course: the trial event's result screens
/// (experience, cleared conditions, the tees a cleared stage gives).
/// </summary>
public class TrialStageResultHUD : StageHoleResultHUD
{
	public void ShowTrialStageResult(TrialStageResultData resultData, SinglePlayResultBeforeInformation beforeInfo, int rewardExperience, Action onFinished)
	{
		var stage = resultData.stageData;
		var reward = new FinishTrialEventStageResponse {
			RewardExperience = rewardExperience,
			RewardEp = resultData.IsStageClear ? stage.reward_ep : 0,
			RewardRareEp = resultData.IsStageClear ? stage.reward_rare_ep : 0,
		};
		ShowTrialEventResult(resultData, reward, beforeInfo, onFinished);
	}
}
