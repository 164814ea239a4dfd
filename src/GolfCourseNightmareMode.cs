/*
 * Nightmare mode starts a hole by only sending an analytics event and calling the continuation
 * right away. It finishes by reporting the hole record, and once that completes it swaps the
 * course HUD for the nightmare result HUD.
 */
using Solleren.Eagle.Network;
using System;
using UnityEngine;

public class GolfCourseNightmareMode : GolfCourseGameMode
{
    public override void StartHole(Action onFinished)
    {
        GoogleAnalytics.Instance.TrackEvent("GolfPlay", "Nightmare", characterHoleInfo.NightmareStageHoleData.code.ToString());
        if (onFinished != null) onFinished();
    }

    public override void FinishHole()
    {
        characterHoleInfo.FinishNightmareHole(scorerer.GetHoleRecord(), () =>
        {
            controller.GolfCourseHUD.gameObject.SetActive(false);
            var resultHud = ((GameObject)GameObject.Instantiate(Resources.Load("UIs/GolfCourseHUD/NightmareResultHUD"))).GetComponent<NightmareResultHUD>();
            resultHud.Show();
        });
    }
}
