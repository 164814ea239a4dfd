/*
 * Steps an event result screen through a score panel, then each distance reward, then a retry
 * message with the home button. Show stores the result data, maps states to display methods and
 * starts from Start. Each ShowNextView hides the current panel and the touch panel, advances the
 * state by one and runs the matching method. The touch panel sends its message by name to this
 * object, so the function name given to SetupTouchScreen decides whether a touch advances the
 * screen or only the reward loop.
 */
using Eagle.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DriconEventResultHUD : UIBehaviour {
    [SerializeField]
    private GameObject touchScreenMessagePanel;

    [SerializeField]
    private GameObject homeButtonView;

    [SerializeField]
    private GameObject driconScoreView;

    [SerializeField]
    private GameObject rewardItemView;

    [SerializeField]
    private GameObject retryMessageView;

    private GameObject resultViewObject;

    private DriconEventResultViewState resultViewState;
    /// <summary>
    /// Start has no entry, so the first ShowNextView after Show moves straight to DriconScore.
    /// </summary>
    private Dictionary<DriconEventResultViewState, Action> resultViewAction;

    private DriconEventStageResultData stageResultData;

    private enum DriconEventResultViewState {
        Start,
        DriconScore,
        RewardItem,
        RetryMessage,
    }

    public void Show(DriconEventStageResultData resultData) {
        stageResultData = resultData;

        resultViewAction = new Dictionary<DriconEventResultViewState, Action>(){
            {DriconEventResultViewState.DriconScore, ShowDriconScore},
            {DriconEventResultViewState.RewardItem, ShowRewardItem},
            {DriconEventResultViewState.RetryMessage, ShowRetryMessage},
        };

        resultViewState = DriconEventResultViewState.Start;
        ShowNextView();
    }

    void OnTouchScreen() {
        ShowNextView();
    }

    void ShowNextView() {
        if (resultViewObject != null) {
            resultViewObject.SetActive(false);
        }
        HideTouchScreen();
        // Relies on enum order; past RetryMessage the state has no entry, so further calls only
        // hide views.
        resultViewState++;

        if (resultViewAction.ContainsKey(resultViewState)) {
            resultViewAction[resultViewState]();
        }

    }

    void SetupTouchScreen(string functionName) {
        touchScreenMessagePanel.SetActive(true);
        var buttonMessage = touchScreenMessagePanel.GetComponentInChildren<UIButtonMessage>();
        buttonMessage.target = gameObject;
        buttonMessage.functionName = functionName;
    }

    void SetupTouchScreen() {
        SetupTouchScreen("OnTouchScreen");
    }

    void SetupTouchScreen(float delay) {
        // Schedules SetupTouchScreen by name after delay seconds; HideTouchScreen cancels it, so
        // leaving a view early never brings the panel back.
        Invoke("SetupTouchScreen", delay);
    }

    void HideTouchScreen() {
        CancelInvoke("SetupTouchScreen");
        touchScreenMessagePanel.SetActive(false);
    }

    void SetResultViewObject(GameObject view) {
        resultViewObject = view;
        view.SetActive(true);
    }

    void ShowDriconScore() {
        SetResultViewObject(driconScoreView);
        // The score stays on screen at least 2 seconds before a touch can advance.
        SetupTouchScreen(2f);

        var resultScore = driconScoreView.GetComponent<DriconEventStageResultScore>();
        resultScore.SetResultData(stageResultData);
    }

    void ShowRewardItem() {
        StartCoroutine(ShowNextRewardItem());
    }

    bool touchRewardScreen = false;
    void OnTouchRewardScreen() {
        touchRewardScreen = true;
    }

    IEnumerator ShowNextRewardItem() {
        SetResultViewObject(rewardItemView);

        var resultReward = rewardItemView.GetComponent<DriconEventStageResultReward>();
        // With an empty reward list the loop is skipped and ShowNextView goes straight to the
        // retry message.
        foreach (var rewardData in stageResultData.distanceRewards) {
            resultReward.SetRewardData(rewardData);
            HideTouchScreen();

            yield return new WaitForSeconds(1f);
            SetupTouchScreen("OnTouchRewardScreen");
            // Cleared after each rearm, so each reward needs its own touch; this panel calls
            // OnTouchRewardScreen, which only releases this wait.
            touchRewardScreen = false;
            while (!touchRewardScreen) {
                yield return null;
            }
        }

        ShowNextView();
    }

    void ShowRetryMessage() {
        SetResultViewObject(retryMessageView);
        homeButtonView.SetActive(true);
    }
}
