/*
 * Plays the trial stage result sequence: reward amounts appear at once and condition labels fill
 * in. Their achieved marks are then revealed one by one, and finally the clear or lose banner
 * shows and onFinished runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 試練イベントステージのリザルトクラス。
/// </summary>
public class TrialEventStageResult : MonoBehaviour {
    [SerializeField]
    private GameObject clearRoot;

    [SerializeField]
    private GameObject loseRoot;

    [SerializeField]
    private UILabel rewardGoldLabel;

    [SerializeField]
    private UILabel rewardGachaPointLabel;

    [SerializeField]
    private List<TrialEventClearConditionResultLabel> clearConditionList;

    static readonly float showConditionsWait = 2.5f;
    static readonly float showAchievedWait = 0.5f;

    void Awake() {
        clearConditionList.ForEach((c) => c.gameObject.SetActive(false));
        clearRoot.SetActive(false);
        loseRoot.SetActive(false);
    }

    public void Show(TrialEventStageResultData resultData, Action onFinished) {
        rewardGoldLabel.text = resultData.rewardGold.ToString();
        rewardGachaPointLabel.text = resultData.rewardGachaPoint.ToString();

        StartCoroutine(ShowResult(resultData, onFinished));
    }

    private IEnumerator ShowResult(TrialEventStageResultData resultData, Action onFinished) {
        var conditionResults = resultData.conditionResults;
        var i = 0;
        // Only the first min(results, labels) labels are filled; extra results go unshown and
        // extra labels stay hidden.
        while (i < conditionResults.Count && i < clearConditionList.Count) {
            var condition = clearConditionList[i];
            condition.gameObject.SetActive(true);
            condition.SetResult(conditionResults[i]);
            i++;
        }

        yield return new WaitForSeconds(showConditionsWait);

        // Walks every label, shown or not, so four labels give 2.5 + 4 × 0.5 = 4.5 seconds before
        // the banner.
        foreach (var condition in clearConditionList) {
            condition.ShowAchieved();
            yield return new WaitForSeconds(showAchievedWait);
        }

        clearRoot.SetActive(resultData.IsStageClear);
        loseRoot.SetActive(!resultData.IsStageClear);
        if (onFinished != null) {
            onFinished();
        }
    }
}
