/*
 * Shows one clear condition's text and outcome, then on a later call marks it achieved or failed.
 * SetResult stores the result and fills the labels; ShowAchieved sets the term colour and turns on
 * one of the two marks Awake hid.
 */
using UnityEngine;

/// <summary>
/// 達成条件のリザルトラベルクラス。
/// </summary>
public class TrialEventClearConditionResultLabel : MonoBehaviour {
    [SerializeField]
    private UILabel termLabel;

    [SerializeField]
    private UILabel outcomeLabel;
    [SerializeField]
    private UISprite outcomeBg;

    [SerializeField]
    private GameObject achievedMarkRoot;

    [SerializeField]
    private GameObject failedMarkRoot;

    private bool isAchieved;

    static readonly Color32 achievedLabelColor = new Color32(0xBD, 0x37, 0x64, 0xFF);
    static readonly Color32 failedLabelColor = new Color32(0x1A, 0x54, 0xB4, 0xFF);

    void Awake() {
        achievedMarkRoot.SetActive(false);
        failedMarkRoot.SetActive(false);
    }

    public void SetResult(TrialEventStageResultData.ClearConditionData conditionData) {
        isAchieved = conditionData.isAchieved;
        termLabel.text = conditionData.conditionText;
        outcomeLabel.text = conditionData.outcomeText;
        // Ring, time and battle conditions pass empty outcome text, so their background is hidden.
        outcomeBg.enabled =  !string.IsNullOrEmpty(outcomeLabel.text);
    }

    public void ShowAchieved() {
            termLabel.color = isAchieved ? achievedLabelColor : failedLabelColor;
            achievedMarkRoot.SetActive(isAchieved);
            failedMarkRoot.SetActive(!isAchieved);
    }
}
