/*
 * Places stage objective widgets into a fixed list of anchor slots, one per Add call in call
 * order. Each Add instantiates the prefab under the next free anchor and links it back through
 * Root; once every anchor is used, further Add calls do nothing. Setting CurrentPlayPoint pushes
 * the value to every element, and only play-point elements redraw.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// TrialEvent ステージ中のObjective 目標表示
/// </summary>
public class TrialEventObjectiveListUI : MonoBehaviour {
    private int currentIndex = 0;

    [SerializeField]
    private List<GameObject> anchors;

    [SerializeField]
    private GameObject prefab;

    private int currentPlayPoint = 0;
    private List<TrialEventObjectiveUI> elements = new List<TrialEventObjectiveUI>();

    public int CurrentPlayPoint {
        get {
            return this.currentPlayPoint;
        }
        set {
            this.currentPlayPoint = value;
            foreach (var element in this.elements) {
                element.UpdatePlayPoint();
            }
        }
    }

    // 目標
    public CountDownTimer CountDownTimer { get; private set; }

    public void AddPlayPoint(int targetPlayPoint) {
        var element = CreateElement();
        if (element == null) {
            return;
        }
        element.SetupPlayPoint(targetPlayPoint);
    }

    public void AddTimeLimit(float timeLimit) {
        var element = CreateElement();
        if (element == null) {
            return;
        }
        // Stays null if no time limit objective was placed; a second call replaces the timer.
        this.CountDownTimer = element.SetupTimer(timeLimit);
    }

    public void AddHoleRing(HoleRingRoot holeRingRoot) {
        var element = CreateElement();
        if (element == null) {
            return;
        }
        element.SetupHoleRing(holeRingRoot);
    }

    private TrialEventObjectiveUI CreateElement() {
        // Example: with two anchors, the third Add call gets null here and that objective is not
        // shown.
        if (this.anchors.Count <= this.currentIndex) {
            return null;
        }
        var clone = NGUITools.AddChild(this.anchors[this.currentIndex], this.prefab);
        var result = clone.GetComponent<TrialEventObjectiveUI>();
        result.Root = this;
        this.elements.Add(result);
        this.currentIndex++;
        return result;
    }

    public void SetBattleMode() {
        // VS戦中は表示しない
        foreach (var element in this.anchors) {
            // Deactivating the anchors hides every element placed under them.
            element.SetActive(false);
        }
    }
}
