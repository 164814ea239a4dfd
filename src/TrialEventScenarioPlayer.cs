/*
 * Plays trial event scenarios and remembers, per character and event, how far the story has
 * progressed. SaveData keeps one "round,stage,flag" record in PlayerPrefs. The static
 * MainMenuEvent and the instance Play both read that record to decide whether to play, and write
 * it before starting a scenario. Play stores the scene, state and callback, loads the stage's
 * scenario data, runs Check, then dispatches on the scene.
 */
using System;
using UnityEngine;

public class TrialEventScenarioPlayer
{
    /// <summary>
    /// One record per character and event. Save overwrites it whole, so saving a later stage's
    /// opening drops an earlier WarmupFinished flag.
    /// </summary>
    public class SaveData
    {
        string rawSaveData;

        int trialEventCode;

        public enum Flag
        {
            None,
            HomeOpeningFinished,
            OpeningFinished,
            WarmupFinished,
        }

        public SaveData(int trialEventCode)
        {
            this.trialEventCode = trialEventCode;
            this.rawSaveData = PlayerPrefs.GetString(PlayerPrefsKey(trialEventCode));
        }

        private static string PlayerPrefsKey(int trialEventCode)
        {
            // The key joins the current character's ID with the event code, so each character
            // keeps separate progress for each event.
            return $"Character{WebAPIManager.GetInstance().CharacterInfo.Id}_TrialEventScenarioFlag#{trialEventCode}";
        }

        public void Save(int roundCount, int stageNumber, Flag state)
        {
            rawSaveData = $"{roundCount},{stageNumber},{(int)state}";
            PlayerPrefs.SetString(PlayerPrefsKey(trialEventCode), rawSaveData);
        }

        public int RoundCount { get { return GetIndex(0); } }
        public int StageNumber { get { return GetIndex(1); } }
        public Flag State { get { return (Flag)GetIndex(2); } }

        private int GetIndex(int index)
        {
            // An empty record, or one without exactly three parts, yields 0 for every field: round
            // 0, stage 0, Flag.None. For "3,2,3" the fields are round 3, stage 2 and
            // WarmupFinished.
            if (string.IsNullOrEmpty(rawSaveData) || rawSaveData.Split(',').Length != 3)
            {
                return (int)Flag.None;
            }
            else
            {
                return int.Parse(rawSaveData.Split(',')[index]);
            }
        }
    }

    TRIAL_EVENT_DATA currentEvent;
    TrialEventScenario.Scene scene;
    SaveData save;
    string state;
    TRIAL_EVENT_SCENARIO_DATA stageScenario;
    Action onFinished;

    public static void MainMenuEvent(Action onFinished)
    {
        var currentEvent = TrialEventTable.CurrentEvent;
        if (currentEvent == null)
        {
            onFinished();
            return;
        }

        var save = new SaveData(currentEvent.code);
        // Any saved flag means the home opening was already handled. Saving
        // 0,0,HomeOpeningFinished before playing stops it from repeating, and a later stage
        // opening with a round or stage above 0 still passes Check.
        if (save.State != SaveData.Flag.None)
        {
            onFinished();
            return;
        }

        save.Save(0, 0, SaveData.Flag.HomeOpeningFinished);

        PlayScenario(currentEvent.openingScenario, onFinished);
    }

    public void Play(
        TrialEventScenario.Scene scene,
        string state,
        int roundCount,
        int stageNumber,
        Action onFinished)
    {
        this.scene = scene;
        this.onFinished = onFinished;
        this.state = state;

        currentEvent = TrialEventTable.CurrentEvent;
        if (currentEvent == null)
        {
            onFinished();
            return;
        }

        this.save = new SaveData(currentEvent.code);

        this.stageScenario =
            TrialEventScenarioTable.GetStageData(currentEvent.code, roundCount, stageNumber)
            ?? new TRIAL_EVENT_SCENARIO_DATA();

        if (!Check(roundCount, stageNumber))
        {
            onFinished();
            return;
        }

        this.PlayScenario(roundCount, stageNumber);
    }

    bool Check(
        int roundCount,
        int stageNumber)
    {
        switch (scene)
        {
            case TrialEventScenario.Scene.Opening:
                // The opening plays if either the saved round or the saved stage is below the
                // requested one. With 2,3 saved, round 2 stage 4 plays, round 3 stage 1 plays, and
                // round 2 stage 3 does not.
                return save.RoundCount < roundCount || save.StageNumber < stageNumber;
                
            case TrialEventScenario.Scene.Warmup:
            case TrialEventScenario.Scene.Claer:
            case TrialEventScenario.Scene.Failed:
                return true;

            default:
                Debug.LogWarning($"Unknown Scene {scene}");
                break;
        }

        return false;
    }

    static void PlayScenario(string scenarioName, Action onFinished)
    {
        // A missing scenario name still calls onFinished, so callers carry on as if a scenario had
        // finished.
        if (string.IsNullOrEmpty(scenarioName))
        {
            if (onFinished != null)
            {
                onFinished();
            }
            return;
        }

        Scenario.Play(scenarioName, onFinished);
    }

    private void PlayScenario(
        int roundCount,
        int stageNumber)
    {
        switch (scene)
        {
            case TrialEventScenario.Scene.Opening:
                save.Save(roundCount, stageNumber, SaveData.Flag.OpeningFinished);

                PlayScenario(stageScenario.openingScenario, onFinished);
                break;

            case TrialEventScenario.Scene.Warmup:
                // A warmup already recorded at this exact round and stage plays the retry scenario
                // and leaves the save unchanged. Otherwise it records WarmupFinished, then plays
                // the warmup.
                if (CheckWarmupFinished(save, roundCount, stageNumber))
                {
                    PlayScenario(stageScenario.retryScenario, onFinished);
                }
                else
                {
                    save.Save(roundCount, stageNumber, SaveData.Flag.WarmupFinished);

                    PlayScenario(stageScenario.warmupScenario, onFinished);
                }
                break;

            case TrialEventScenario.Scene.Claer:
                PlayScenario(stageScenario.clearScenario, onFinished);
                break;

            case TrialEventScenario.Scene.Failed:
                PlayFailedScenario();
                break;

            default:
                Debug.LogWarning($"Unknown Scene {scene}");
                break;
        }
    }

    private void PlayFailedScenario()
    {
        if (!string.IsNullOrEmpty(stageScenario.failedScenario))
        {
            PlayScenario(stageScenario.failedScenario, onFinished);
        }
        else
        {
            // Without a stage-specific failed scenario, the event's default is looked up using the
            // state passed to Play.
            PlayScenario(TrialEventScenarioTable.GetDefaultFailedScenario(currentEvent.code, state), onFinished);
        }
    }


    public static bool CheckWarmupFinished(
        SaveData save,
        int roundCount,
        int stageNumber)
    {
        // All three fields must match, so a save at another stage, or one still flagged
        // OpeningFinished, returns false.
        return save.RoundCount == roundCount && save.StageNumber == stageNumber && save.State == SaveData.Flag.WarmupFinished;
    }
}
