/*
 * Replay battle mode picks the hole through the hole info before play. After play it encodes the
 * player's hole record and saves it to the server. The save response drives the rest: the result
 * UI, any new character and rank data, the reward display, and then either moving to the next hole
 * of the set with running totals or counting one finished battle.
 */
using Solleren.Eagle.Network;
using System;
using System.Text;
using UnityEngine;

public class GolfCourseReplayBattleMode : GolfCourseGameMode {
    public override void StartHole(Action onFinished)
    {
        GoogleAnalytics.Instance.TrackEvent("GolfPlay", "ReplayBattle", characterHoleInfo.GetHoleData().code.ToString());
        characterHoleInfo.DecideReplayBattleHole(onFinished);
    }

    public override void FinishHole()
    {
        SaveReplayData();
    }

    private void SaveReplayData()
    {
        WebAPIManager webAPIManager = WebAPIManager.GetInstance();
        WebAPI webAPI = webAPIManager.WebAPI;
        APIInterface apiInterface = webAPI.Interface;
        int characterId = webAPIManager.UserInfo.SelectedCharacterId;

        string clubName = string.Empty;
        HoleRecord holeRecord = scorerer.GetHoleRecord();
        int userHoleSetCode = characterHoleInfo.PlayRecordInfo.MasterHoleSetCode;
        float windAngle = characterHoleInfo.WindAngle;
        float windVelocity = characterHoleInfo.WindVelocity;
        var info = holeRecord.ToInfo(webAPIManager.CharacterInfo, webAPIManager.CharacterEquipmentInfo, clubName, userHoleSetCode, windAngle, windVelocity);
        // The club and character names are both blanked before encoding, so the saved record
        // carries neither.
        info.CharacterName = string.Empty;

        // The payload is Base64 of the UTF-8 text, not a compressed form.
        var bytes = System.Text.Encoding.UTF8.GetBytes(info.ToString());
        var playRecord = System.Convert.ToBase64String(bytes);

        var task = apiInterface.SaveHolePlayRecordAsync(
            characterHoleInfo.ReplayBattleId,
            characterHoleInfo.MasterHoleCode,
            characterId,
            playRecord)
            .OnComplete((t) => {
                // A task that did not complete leaves all local state unchanged.
                if (!t.IsCompleted)
                {
                    return;
                }
                characterHoleInfo.UpdateHonorCharacterId(controller.PlayerList, scorerer.GetHoleScore());
                var nextHoleCode = characterHoleInfo.GetNextHoleCode();
                ShowReplayBattleResult(nextHoleCode, holeRecord);

                // If the response carries no character info, before and after point to the same
                // object, so the reported before and after rank and points are equal.
                var beforeCharacterInfo = webAPIManager.CharacterInfo;
                var afterCharacterInfo = beforeCharacterInfo;
                if (t.Result.CharacterInfo != null)
                {
                    afterCharacterInfo = t.Result.CharacterInfo;
                    webAPIManager.CharacterInfo = t.Result.CharacterInfo;
                    webAPIManager.CharacterInfo.SaveLastRankPoints();
                }

                if (t.Result.RewardInfo != null)
                {
                    CharacterHoleInfo.AddUnlockedHoleIds(t.Result.RewardInfo.UnlockedHoleIds);
                    var rankresultInfo = new ReplayBattleRankResult.ResultInfo();
                    rankresultInfo.beforeRank = beforeCharacterInfo.Rank;
                    rankresultInfo.beforePoints = beforeCharacterInfo.RankPoints;
                    rankresultInfo.afterRank = afterCharacterInfo.Rank;
                    rankresultInfo.afterPoints = afterCharacterInfo.RankPoints;
                    controller.GolfCourseHUD.SetReplayBattleRewardInfo(t.Result.RewardInfo, rankresultInfo);
                }

                // With a next hole, this hole's score and the opponent's are added to the running
                // totals and the hole code and set index advance. Without one, the completed
                // battle count goes up instead.
                if (nextHoleCode.HasValue)
                {
                    characterHoleInfo.PlayerTotalScore += scorerer.GetHoleScore();
                    characterHoleInfo.EnemyTotalScore += characterHoleInfo.GetEnemyScore();
                    characterHoleInfo.MasterHoleCode = nextHoleCode.Value;
                    characterHoleInfo.CurrentHoleSetIndex++;
                }
                else
                {
                    webAPIManager.replayBattleDataCount++;
                }
                GooglePlayGameServices.UpdateAll();
            });

        // The method passes itself to StartTask, so if StartTask invokes it, the whole record is
        // rebuilt from the scorer and sent as a new request.
        webAPI.StartTask(task, SaveReplayData, true);
    }

    private void ShowReplayBattleResult(int? nextHoleCode, HoleRecord holeRecord)
    {
        controller.GolfCourseHUD.ShowReplayBattleResultUI(holeRecord, !nextHoleCode.HasValue);
    }
}
