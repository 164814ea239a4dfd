/*
 * Plays the rows of a named scenario one at a time on a host object that Play creates. Next
 * advances the index and passes each row to ReadLine, which either opens an NPC window whose yes
 * or no press runs an event, or handles the row and calls Next itself. Events chain another
 * scenario, stop, or jump to a scene; an empty event just continues. Finish runs the callback
 * given to Play, which chained scenarios also receive.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

// 台詞セリフ用
public class Scenario : MonoBehaviour
{
    // 台詞シナリオのインデックス
    int index;

    // 台詞シナリオ
    List<SCENARIO_DATA> scenario;

    // 現在表示しているNPCウィンドウ
    CommonNPCWindow currentWindow;

    Action onScenarioFinish;

    public static Scenario Play(string scenarioName, Action onScenarioFinish = null)
    {
        var scenario = MasterDataManager.Instance.Get<ScenarioTable>().GetScenario(scenarioName);
        var go = new GameObject("Scenario");
        var scenarioManager = go.AddComponent<Scenario>();
        scenarioManager.Load(scenario, onScenarioFinish);

        return scenarioManager;
    }

    // 台詞データをロード
    public void Load(List<SCENARIO_DATA> scenario, Action onScenarioFinish)
    {
        this.onScenarioFinish = onScenarioFinish;
        this.scenario = scenario;
        Next();
    }

    // 台詞データを進める
    void Next()
    {
        if (index >= scenario.Count)
        {
            Finish();
            return;
        }

        // Advanced before reading, because a row can reach Next again synchronously, e.g. an
        // analytics row followed by another.
        ReadLine(scenario[index++]);
    }

    void Finish()
    {
        if (onScenarioFinish != null) onScenarioFinish();
    }

    // 台詞データを解析
    void ReadLine(SCENARIO_DATA scenarioLine)
    {
        switch (scenarioLine.window_type)
        {
            case "npc_window":
                OpenNPCWindow(scenarioLine, false);
                break;

            case "event":
                Event(scenarioLine.yes_event);
                break;

            case "once":
                // A set flag ends the whole scenario; the first time, the flag is set and play
                // continues, so what follows runs once while SharedObjectManager keeps the flag.
                if(CheckFlag(scenarioLine.value))
                {
                    Finish();
                }
                else
                {
                    SetFlag(scenarioLine.value);
                    Next();
                }
                break;

            case "analytics":
                if (GoogleAnalytics.Instance != null)
                {
                    GoogleAnalytics.Instance.TrackEvent("Scenario", scenarioLine.value, string.Empty, 0);
                }
                Next();
                break;

            case "report_npc_window":
                OpenNPCWindow(scenarioLine, true);
                break;

            default:
                Debug.LogWarning("Unknown Scenario Window Type.");
                break;
        }
    }

    bool CheckFlag(string flag)
    {
        // Stored under ScenarioFlag_ plus the name, e.g. ScenarioFlag_intro; an absent key counts
        // as unset.
        var value = Eagle.SharedObjectManager.Get(string.Format("ScenarioFlag_{0}", flag));
        if (value == null) return false;
        return (bool)value;
    }

    void SetFlag(string flag)
    {
        Eagle.SharedObjectManager.Register(string.Format("ScenarioFlag_{0}", flag), true);
    }

    void OpenNPCWindow(SCENARIO_DATA scenarioLine, bool enableAnalytics)
    {
        if (enableAnalytics && GoogleAnalytics.Instance != null)
        {
            GoogleAnalytics.Instance.TrackEvent("Scenario", scenarioLine.name, string.Empty, 0);
        }

        // The value must parse as a window id. A press runs its event, which may open the next
        // window, before the pressed window closes itself.
        currentWindow = CommonNPCWindow.Open(int.Parse(scenarioLine.value));
        currentWindow.OnYes += () => {
            if (enableAnalytics && GoogleAnalytics.Instance != null)
            {
                GoogleAnalytics.Instance.TrackEvent("Scenario", string.Format("{0}_yes", scenarioLine.name), string.Empty, 0);
            }

            Event(scenarioLine.yes_event);
        };
        currentWindow.OnNo += () => {
            if (enableAnalytics && GoogleAnalytics.Instance != null)
            {
                GoogleAnalytics.Instance.TrackEvent("Scenario", string.Format("{0}_no", scenarioLine.name), string.Empty, 0);
            }

            Event(scenarioLine.no_event);
        };

        if (WebAPIManager.GetInstance() != null && WebAPIManager.GetInstance().CharacterInfo != null)
        {
            // Works right after Open because the window records the pair for labels built later.
            currentWindow.RawWindow.ReplaceKeyword("[character_name]", WebAPIManager.GetInstance().CharacterInfo.Name);
        }
    }

    // 台詞終了時のイベント
    void Event(string eventStr)
    {
        if (string.IsNullOrEmpty(eventStr))
        {
            Next();
            return;
        }

        // Splits at the first colon only, so "jump:a:b" gives "jump" and "a:b".
        var parts = eventStr.Split(new [] { ':' }, 2);

        switch (parts[0])
        {
            case "play":
                // The chained scenario inherits this finish callback; this host object is not
                // destroyed here.
                Play(parts[1], onScenarioFinish);
                break;

            case "stop":
                Finish();
                break;

            case "jump":
                string option;
                var scene = JumpScene.GetSceneName(parts[1], out option);
                JumpScene.Jump(scene, option);
                break;

            default:
                Debug.LogWarning(string.Format("Unknown Scenario Event Type. [{0}]", eventStr));
                break;
        }
    }

    public void Close()
    {
        if (currentWindow)
        {
            currentWindow.Close();
        }

        Destroy(gameObject);
    }
}
