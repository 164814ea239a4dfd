using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The distance challenge: one drive, against the next reward's distance; it fails on penalty
/// ground. The best distance is kept on the device and the rewards it passes are shown.
/// </summary>
public class GolfCourseDriconEventMode : GolfCourseGameMode
{
    private bool isFinished;

    public override void StartHole(Action onFinished)
    {
        GoogleAnalytics.Instance.TrackEvent("GolfPlay", "DriconEvent", characterHoleInfo.GetHoleData().code.ToString());
        if (onFinished != null) onFinished();

        float recordYards = PlayerPrefsManager.GetFloat(PlayerPrefsManager.CharacterKey.DriconScore);
        var nextReward = DriconEventDistanceRewardTable.GetNextReward(characterHoleInfo.DriconEventCode, (int)recordYards);
        var distanceLabel = controller.GolfCourseHUD.GetComponentsInChildren<DriconEventDistanceLabel>(true)[0];
        distanceLabel.SetDriconTargetYards(controller.Player, nextReward != null ? nextReward.distance_yards : recordYards);
        controller.Player.GolfBall.onShotFinished += OnShotFinished;
    }

    public override void FinishHole()
    {
        OnShotFinished(controller.Player.GolfBall);
    }

    private void OnShotFinished(BallBehaviour ball)
    {
        if (isFinished) return;
        isFinished = true;

        var resultData = new DriconEventStageResultData();
        resultData.resultYards = PlayPoint.RoundAsStringF1(Eagle.Extensions.MeterToYard(ball.ShotDistance));
        resultData.recordYards = PlayerPrefsManager.GetFloat(PlayerPrefsManager.CharacterKey.DriconScore);
        resultData.IsFailed = GroundTypeHelper.IsPenaltyGround(ball.GroundType);
        if (resultData.IsNewRecord)
        {
            resultData.distanceRewards = DriconEventDistanceRewardTable.GetRewards(characterHoleInfo.DriconEventCode, resultData.recordYards, resultData.resultYards);
            PlayerPrefsManager.SetFloat(PlayerPrefsManager.CharacterKey.DriconScore, resultData.resultYards);
        }

        controller.StartCoroutine(ShowResult(resultData));
    }

    /// <summary>
    /// Once the course has shown the shot's play points; the course stops where it is under the
    /// result.
    /// </summary>
    private IEnumerator ShowResult(DriconEventStageResultData resultData)
    {
        do
        {
            yield return null;
        }
        while (PlayPointDirector.instance.IsShotFinished);
        controller.GolfCourseHUD.gameObject.SetActive(false);
        var resultHud = ((GameObject)GameObject.Instantiate(Resources.Load("UIs/GolfCourseHUD/DriconEventResultHUD"))).GetComponent<DriconEventResultHUD>();
        resultHud.Show(resultData);
    }
}
