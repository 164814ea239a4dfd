/*
 * Single play mode starts a hole through the hole info with the caller's continuation. When the
 * hole ends, it sends the stroke count and play points with the stored session key to the server.
 * On success it passes the previous level, experience and best strokes to the HUD and installs the
 * new character and user info. It also updates the local best stroke and play point records, adds
 * newly unlocked holes, recomputes MP after a level-up and opens the result dialog.
 */
using Solleren.Eagle.Network;
using System;
using UnityEngine;

public class GolfCourseSinglePlayMode : GolfCourseGameMode
{
    public override void StartHole(Action onFinished)
    {
        GoogleAnalytics.Instance.TrackEvent("GolfPlay", "Single", characterHoleInfo.GetHoleData().code.ToString());
        characterHoleInfo.StartHole(onFinished);
    }

    public override void FinishHole()
    {
        var webAPIManager = WebAPIManager.GetInstance();
        var webAPI = webAPIManager.WebAPI;
        var apiInterface = webAPI.Interface;
        var characterId = webAPIManager.UserInfo.SelectedCharacterId;
        var holeRecord = scorerer.GetHoleRecord();
        var strokeCount = holeRecord.StrokeCount;
        var playPoint = holeRecord.GetPlayPoints();
        // The key is read from the shared object store, and the as-cast yields null when the
        // stored value is not a string. It is unregistered only after a completed response.
        var sessionKey =  Eagle.SharedObjectManager.Get(CharacterHoleInfo.sharedKeySession) as string;

        var task = apiInterface.FinishHoleAsync(characterId, sessionKey, strokeCount, playPoint)
                       .OnComplete(t => {
                           if (!t.IsCompleted)
                           {
                               return;
                           }

                           var beforeCharacterInfo = WebAPIManager.GetInstance().CharacterInfo;
                           var beforeLevel = beforeCharacterInfo.Level;

                           var beforeCharacterHoleInfo = CharacterHoleInfo.GetUnlockedHoleInfo(characterHoleInfo.MasterHoleCode);
                           // The HUD receives the old stroke record here, before the checks below
                           // may overwrite it.
                           controller.GolfCourseHUD.SetBeforeCharacterInfo(beforeCharacterInfo.Level, beforeCharacterInfo.Experience, beforeCharacterInfo.MaxStorage, holeRecord, beforeCharacterHoleInfo.StrokeRecord);
                           WebAPIManager.GetInstance().CharacterInfo = t.Result.CharacterInfo;
                           WebAPIManager.GetInstance().UserInfo.FinishHole(t.Result);

                           bool isNewStrokeRecord = false;
                           bool isNewPlayPointsRecord = false;
                           // A missing record, fewer strokes or more play points count as a new
                           // best. For example, a best of 5 strokes and a new round of 4 stores 4
                           // and flags a new stroke record, while equal values change nothing.
                           if (!beforeCharacterHoleInfo.StrokeRecord.HasValue ||
                               beforeCharacterHoleInfo.StrokeRecord.Value > strokeCount)
                           {
                               beforeCharacterHoleInfo.StrokeRecord = strokeCount;
                               isNewStrokeRecord = true;
                           }
                           if (!beforeCharacterHoleInfo.PlayPointsRecord.HasValue ||
                               beforeCharacterHoleInfo.PlayPointsRecord.Value < playPoint)
                           {
                               beforeCharacterHoleInfo.PlayPointsRecord = playPoint;
                               isNewPlayPointsRecord = true;
                           }
                           controller.GolfCourseHUD.SetNewRecordJudgementInfo(isNewStrokeRecord, isNewPlayPointsRecord);

                           if (t.Result.NextCharacterHoleInfo != null)
                           {
                               CharacterHoleInfo.AddUnlockedHoleInfo(t.Result.NextCharacterHoleInfo);
                           }
                           CharacterHoleInfo.AddUnlockedHoleIds(t.Result.UnlockedHoleIds);

                           // MP is recomputed from the equipment only when the server reports a
                           // higher level than before the hole.
                           if (beforeLevel < t.Result.CharacterInfo.Level) {
                               var calculator = new EquipmentAttributeCalculator();
                               calculator.UpdateAttributes(WebAPIManager.GetInstance().CharacterEquipmentInfo);
                               WebAPIManager.GetInstance().CharacterInfo.PrefsMp = calculator.Mp;
                           }

                           Eagle.SharedObjectManager.Register(t.Result);
                           Eagle.SharedObjectManager.Unregister(CharacterHoleInfo.sharedKeySession);
                           GooglePlayGameServices.UpdateAll();
                           controller.GolfCourseHUD.ShowResultDialog();
                       });

        // FinishHole passes itself to StartTask, so if StartTask invokes it, the record and
        // session key are read again and a new request is sent.
        webAPI.StartTask(task, FinishHole, true);
    }
}
