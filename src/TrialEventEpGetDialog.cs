/*
 * Fills the tee reward dialog: any rare EP shows the platinum icon and only the rare count,
 * otherwise the gold icon and the EP count. onVisible runs when the first child UITweener
 * finishes.
 */
using System;
using UnityEngine;
using Eagle.UI;

/// <summary>
/// TEE(EP)獲得: ダイアログ
/// </summary>
public class TrialEventEpGetDialog : UIBehaviour {
    [SerializeField]
    private UISprite teeIcon;
    [SerializeField]
    private UILabel teeLabel;

    public void SetInfo(int rewardEp, int rewardRareEp, Action onVisible) {
        var format = TextManager.GetString("TRIAL_EVENT_REWARD_TEE_COUNT");
        if (rewardRareEp > 0) {
            teeIcon.spriteName = "PlatinumTee Icon";
            teeLabel.text = string.Format(format, rewardRareEp);
        }
        else {
            teeIcon.spriteName = "GoldTee Icon";
            teeLabel.text = string.Format(format, rewardEp);
        }

        GetComponentInChildren<UITweener>().onFinished = (_) => {
            onVisible();
        };
    }
}
