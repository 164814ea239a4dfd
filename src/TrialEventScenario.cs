/*
 * Static entry point for trial event story scenes. It holds the main menu event back until the
 * character reaches level 5, starts a fresh TrialEventScenarioPlayer for each Play call, and
 * reports whether the warmup for a round and stage is already recorded in the current event's
 * saved progress.
 */
using System;


public static class TrialEventScenario
{
    public enum Scene
    {
        Opening,
        Warmup,
        Claer,
        Failed,
    }

    public static readonly string SharedObjectRoundCountKey = "TrialEventScenarioFlag_RoundCount";
    public static readonly string SharedObjectStageNumberKey = "TrialEventScenarioFlag_StageNumber";
    public static readonly string SharedObjectStateKey = "TrialEventScenarioFlag_State";

    public static readonly string Clear = "Clear";

    static readonly int trialEventTutorialLevel = 5;

    public static void MainMenuEvent(Action onFinished)
    {
        // Characters below level 5 skip the main menu event and get onFinished at once.
        if (WebAPIManager.GetInstance().CharacterInfo.Level < trialEventTutorialLevel)
        {
            if (onFinished != null)
            {
                onFinished();
            }

            return;
        }

        TrialEventScenarioPlayer.MainMenuEvent(onFinished);
    }

    /// <summary>
    /// シナリオを再生する
    /// </summary>
    public static void Play(Scene scene, int roundCount, int stageNumber, Action onFinished)
    {
        // With a null state, a Failed scene that has no stage-specific failed scenario asks the
        // default lookup with that null state.
        Play(scene, state: null, roundCount: roundCount, stageNumber: stageNumber, onFinished: onFinished);
    }

    public static void Play(Scene scene, string state, int roundCount, int stageNumber, Action onFinished)
    {
        var player = new TrialEventScenarioPlayer();
        player.Play(scene, state, roundCount, stageNumber, onFinished);
    }

    public static bool CheckWarmupFinished(int roundCount, int stageNumber)
    {
        var currentEvent = TrialEventTable.CurrentEvent;
        // With no current event there is no saved progress, so this returns false.
        if (currentEvent == null)
        {
            return false;
        }

        var save = new TrialEventScenarioPlayer.SaveData(currentEvent.code);
        return TrialEventScenarioPlayer.CheckWarmupFinished(save, roundCount, stageNumber);
    }
}
