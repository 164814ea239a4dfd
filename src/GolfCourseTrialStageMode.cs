/*
 * Trial stage mode covers both regular trial stages and trial events. After the hole it hides the
 * course HUD, opens the trial result HUD, and collects the result from the scorer, hole info, ring
 * root and countdown timer. If the stage includes a replay battle, the win or lose performance
 * plays first, and the server report waits until its dialog closes. The report goes to one of two
 * endpoints. A shared handler then installs the new character and user info, leaves state for the
 * trial scene, and loads that scene once the result HUD finishes.
 */
using Solleren.Eagle.Network;
using System;
using UnityEngine;

public class GolfCourseTrialStageMode: GolfCourseGameMode
{
    /// <summary>
    /// ShowTrialStageResult sets this and FinishTrialStageResponse uses it, so ShowTrialStageResult
    /// must run first.
    /// </summary>
    private TrialStageResultHUD trialStageResultHUD;

    public override void StartHole(Action onFinished)
    {
        var trackingType = characterHoleInfo.IsTrialEvent ? "TrialEventStage" : "TrialStage";
        GoogleAnalytics.Instance.TrackEvent("GolfPlay", trackingType, characterHoleInfo.GetHoleData().code.ToString());
        characterHoleInfo.StartTrialStage(onFinished);
    }
     
    public override void FinishHole()
    {
        ShowTrialStageResult();        
    }

    private void ShowTrialStageResult()
    {
        controller.GolfCourseHUD.gameObject.SetActive(false);
        trialStageResultHUD = ((GameObject)GameObject.Instantiate(Resources.Load("UIs/GolfCourseHUD/TrialStageResultHUD"))).
                               GetComponent<TrialStageResultHUD>();
        
        var resultData = new TrialStageResultData(scorerer.GetHoleRecord(), characterHoleInfo, 
                                                   controller.HoleRingRoot, controller.CountDownTimer);

        var trialStage = characterHoleInfo.GetTrialStage();
        if (trialStage.HasClearReplayBattle)
        {
            // These totals come from the same inputs that PlayReplayBattleResultPerformance uses
            // in trial stages. The effect ID recomputed in the callback therefore matches the
            // effect that was created, which lets RemoveEffect find it.
            var totalData = characterHoleInfo.PlayRecordInfo.ToTotalData(scorerer.GetHoleRecord());
            PlayReplayBattleResultPerformance(trialStageResultHUD.UI3dCameraTransform);

            // OnClickNextQuestでエフェクトを非表示
            trialStageResultHUD.ShowTrialBattleResultDialog(totalData, () => {
                var battleResultStateID = AvatarAnimation.GetBattleResultAnimationStateID(totalData);
                var battleResultID = controller.ResultEffect.ConvertStateID(battleResultStateID);
                controller.ResultEffect.RemoveEffect(battleResultID);
                FinishTrialStage(resultData);
            });
        }
        else
        {
            FinishTrialStage(resultData);
        }
        
    }

    private void FinishTrialStage(TrialStageResultData resultData)
    {
        var webAPIManager = WebAPIManager.GetInstance();
        var webAPI = webAPIManager.WebAPI;
        var apiInterface = webAPI.Interface;
        var characterId = webAPIManager.UserInfo.SelectedCharacterId;
        var sessionKey =  Eagle.SharedObjectManager.Get(CharacterHoleInfo.sharedKeySession) as string;

        if (characterHoleInfo.IsTrialEvent)
        {
            // The event endpoint also sends the event code. Unlike the regular endpoint below, its
            // response adds no unlocked hole IDs.
            var task = apiInterface.FinishTrialEventStageAsync(characterId, characterHoleInfo.TrialEventCode, sessionKey, resultData.IsStageClear, 
                resultData.achievedTrophyCount, resultData.playPoint, resultData.clearTime)
                .OnComplete(t => {
                    if (!t.IsCompleted)
                    {
                        return;
                    }

                    FinishTrialStageResponse(resultData, t.Result.CharacterInfo, t.Result.UserInfo, t.Result.RewardGold, t.Result.RewardGachaPoints, t.Result.RewardExperience);                    
                });

            // If this retry delegate is invoked, it reuses the same resultData, so the values sent
            // are not gathered again.
            webAPI.StartTask(task, () => FinishTrialStage(resultData), true);
        }
        else
        {                
            var task = apiInterface.FinishTrialStageAsync(characterId, sessionKey, resultData.IsStageClear, 
                                resultData.achievedTrophyCount, resultData.playPoint, resultData.clearTime)
                                .OnComplete(t => {
                if (!t.IsCompleted)
                {
                    return;
                }

                FinishTrialStageResponse(resultData, t.Result.CharacterInfo, t.Result.UserInfo, t.Result.RewardGold, t.Result.RewardGachaPoints, t.Result.RewardExperience);
                CharacterHoleInfo.AddUnlockedHoleIds(t.Result.UnlockedHoleIds);
            });

            webAPI.StartTask(task, () => { FinishTrialStage(resultData); }, true);
        }
    }

    private void FinishTrialStageResponse(TrialStageResultData resultData, Solleren.Eagle.Network.CharacterInfo resultCharacterInfo, UserInfo resultUserInfo, 
                                              int rewardGold, int rewardGachaPoint, int rewardExperience)
    {
        var trialStage = characterHoleInfo.GetTrialStage();
        var beforeCharacterInfo = WebAPIManager.GetInstance().CharacterInfo;

        // The previous level, experience and storage are captured before the new character info
        // replaces them, for the HUD's before-and-after display.
        var beforeResultInformation = new SinglePlayResultBeforeInformation(
            beforeCharacterInfo.Level,
            beforeCharacterInfo.Experience,
            beforeCharacterInfo.MaxStorage);
        WebAPIManager.GetInstance().CharacterInfo = resultCharacterInfo;
        WebAPIManager.GetInstance().UserInfo = resultUserInfo;

        // ステータスPtの計算 まとめ
        if (beforeResultInformation.Level < resultCharacterInfo.Level)
        {
           var calculator = new EquipmentAttributeCalculator();
           calculator.UpdateAttributes(WebAPIManager.GetInstance().CharacterEquipmentInfo);
           WebAPIManager.GetInstance().CharacterInfo.PrefsMp = calculator.Mp;
        }

        resultData.SetFinishStageResult(rewardGold, rewardGachaPoint);

        // The round, stage number and state are left in the shared store for the trial scene loaded
        // afterwards.
        Eagle.SharedObjectManager.Register(TrialStageScenario.SharedObjectRoundCountKey, characterHoleInfo.TrialEventRoundCount);
        Eagle.SharedObjectManager.Register(TrialStageScenario.SharedObjectStageNumberKey, trialStage.stage_number);
        Eagle.SharedObjectManager.Register(TrialStageScenario.SharedObjectStateKey, resultData.GetStateString());

        trialStageResultHUD.ShowTrialStageResult(resultData, beforeResultInformation, rewardExperience, () =>
        {
            // The session key stays registered until the result HUD finishes, so a repeated
            // FinishTrialStage call before then still reads it.
            Eagle.SharedObjectManager.Unregister(CharacterHoleInfo.sharedKeySession);
            GooglePlayGameServices.UpdateAll();
            if (characterHoleInfo.IsTrialEvent)
            {
                Eagle.SceneSelector.LoadTrialEvent();
            }
            else
            {
                Eagle.SceneSelector.LoadTrial();
            }
        });
    }
}
