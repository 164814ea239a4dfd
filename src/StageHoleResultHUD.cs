/*
 * Lays out the trial event result screens and a battle result dialog under the 2D UI camera.
 * ShowTrialEventResult stores the server rewards and a callback. Each showNextView call then
 * destroys the current view and next-screen button and advances one state: character experience,
 * stage result, EP dialog, then the finish callback. Experience and EP views with no reward are
 * skipped by calling showNextView again at once. A shown view gets a next-screen button one second
 * after it opens or after it reports its animation finished. The battle dialog waits on a
 * screen-cover click before calling its completion action.
 */
using Eagle.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ホール終了時のリザルトをレイアウトするクラス
/// </summary>
public class StageHoleResultHUD : UIBehaviour {
    [SerializeField]
    private GameObject nextScreenButtonPrefab = null;
    [SerializeField]
    private GameObject characterExperiencePrefab = null;
    [SerializeField]
    private GameObject trialEventStageResultPrefab = null;
    [SerializeField]
    private GameObject trialEventEpGetDialogPrefab = null;

    [SerializeField]
    private GameObject screenCover = null;
    [SerializeField]
    private UICamera ui2dCamera = null;
    [SerializeField]
    private UICamera ui3dCamera = null;
    [SerializeField]
    private GameObject issueResultAnchorPrefab = null;

    /// <summary>
    /// Current result view; destroyed at the start of every step.
    /// </summary>
    private GameObject resultViewObject = null;
    private GameObject nextScreenButton = null;

    private TrialEventResultViewState trialEventResultViewState = TrialEventResultViewState.Start;
    private enum TrialEventResultViewState {
        Start,
        CharacterExperience,
        StageResult,
        TeeGetDialog,
        Finish,
    }
    // 汎用: 次画面表示関数 
    private Action showNextView = null;

    // 試練イベントリザルト用
    private SinglePlayResultBeforeInformation resultBeforeInfo = null;
    private TrialEventStageResultData trialEventStageResultData = null;
    private Action onResultFinished = null;
    /// <summary>
    /// A zero experience reward, or zero for both EP kinds, skips that view.
    /// </summary>
    private int rewardCharacterExperience = 0;
    private int rewardEp = 0;
    private int rewardRareEp = 0;

    private ReplayBattleIssue issueResultAnchor = null;

    public Transform UI3dCameraTransform {
        get { return ui3dCamera.transform; }
    }

    /// <summary>
    /// 試練イベントのリザルト画面を表示する。
    /// </summary>
    /// <param name="resultData">試練イベントリザルトデータ。</param>
    /// <param name="onFinished">リザルト終了時のコールバック。</param>
    public void ShowTrialEventResult(TrialEventStageResultData resultData, Solleren.Eagle.Network.FinishTrialEventStageResponse holeResult, SinglePlayResultBeforeInformation beforeInfo, Action onFinished) {
        resultBeforeInfo = beforeInfo;
        trialEventStageResultData = resultData;
        onResultFinished = onFinished;
        rewardCharacterExperience = holeResult.RewardExperience;
        rewardEp = holeResult.RewardEp;
        rewardRareEp = holeResult.RewardRareEp;

        trialEventResultViewState = TrialEventResultViewState.Start;
        // showNextView is only assigned here, so the click handlers need this call first.
        showNextView = ShowNextTrialEventResultView;
        showNextView();
    }

    void OnClickNextScreenButton() {
        showNextView();
    }

    void OnClickOkButton() {
        showNextView();
    }

    void ShowNextTrialEventResultView() {
        if (resultViewObject != null) {
            GameObject.Destroy(resultViewObject);
        }

        // Also cancels a pending delayed setup, so advancing before the one-second delay leaves no
        // stray button on the next view.
        DestroyNextScreenButton();

        // States past Finish match no case and do nothing.
        trialEventResultViewState++;
        switch (trialEventResultViewState) {
            case TrialEventResultViewState.CharacterExperience:
                ShowCharacterExperience();
                break;
            case TrialEventResultViewState.StageResult:
                ShowTrialEventStageResult();
                break;
            case TrialEventResultViewState.TeeGetDialog:
                ShowTrialEventTeeGetDialog();
                break;
            case TrialEventResultViewState.Finish:
                if (onResultFinished != null) {
                    onResultFinished();
                }
                break;
        }
    }

    void SetupNextScreenButton(string functionName) {
        this.nextScreenButton = LoadChildUIFromPrefab(ui2dCamera.transform, nextScreenButtonPrefab);
        var buttonMessage = this.nextScreenButton.GetComponentInChildren<UIButtonMessage>();
        buttonMessage.target = gameObject;
        buttonMessage.functionName = functionName;
    }

    void SetupNextScreenButton() {
        SetupNextScreenButton("OnClickNextScreenButton");
    }

    void SetupNextScreenButton(float delay) {
        // Schedules SetupNextScreenButton by name after delay seconds; DestroyNextScreenButton
        // cancels it.
        Invoke("SetupNextScreenButton", delay);
    }

    void DestroyNextScreenButton() {
        CancelInvoke("SetupNextScreenButton");
        GameObject.Destroy(this.nextScreenButton);
    }

    void ShowCharacterExperience() {
        // No experience reward: advance at once, recursing into the next state without showing
        // this view.
        if (rewardCharacterExperience == 0) {
            showNextView();
            return;
        }
        resultViewObject = LoadChildUIFromPrefab(ui2dCamera.transform, this.characterExperiencePrefab);
        resultViewObject.GetComponentInChildren<SinglePlayResultExperience>().BeforeInfo = this.resultBeforeInfo;
        SetupNextScreenButton(1.0f);
    }

    void ShowTrialEventStageResult() {
        resultViewObject = LoadChildUIFromPrefab(ui2dCamera.transform, this.trialEventStageResultPrefab);
        // The button waits for the stage result sequence to finish, then one more second.
        resultViewObject.GetComponent<TrialEventStageResult>().Show(this.trialEventStageResultData, () => {
            SetupNextScreenButton(1.0f);
        });
    }

    void ShowTrialEventTeeGetDialog() {
        if (rewardEp == 0 && rewardRareEp == 0) {
            showNextView();
            return;
        }
        resultViewObject = LoadChildUIFromPrefab(ui2dCamera.transform, this.trialEventEpGetDialogPrefab);
        resultViewObject.GetComponent<TrialEventEpGetDialog>().SetInfo(rewardEp, rewardRareEp, () => {
            SetupNextScreenButton(1.0f);
        });
    }

	public void ShowTrialBattleResultDialog (HoleResultInfo.TotalData totalData, Action onComplete)
	{
		this.issueResultAnchor = LoadChildUIFromPrefab(ui2dCamera.transform, this.issueResultAnchorPrefab).GetComponent<ReplayBattleIssue>();
		this.issueResultAnchor.SetInfo (totalData);

		this.screenCover.SetActive (true);
		this.isResultDialogClicked = false;
		StartCoroutine(WaitClickBattleResultScreen (onComplete));
	}

	/// <summary>
	/// Cleared by each ShowTrialBattleResultDialog, so each dialog waits for its own click.
	/// </summary>
	private bool isResultDialogClicked = false;
	private IEnumerator WaitClickBattleResultScreen(Action onComplete)
	{
		// Polls once per frame until OnScreenCoverClick sets the flag.
		while (!isResultDialogClicked) {
			yield return null;
		}
		onComplete ();
	}

	private void OnScreenCoverClick()
	{
		// The dialog is hidden rather than destroyed; setting the flag lets the waiting coroutine
		// call onComplete.
		this.issueResultAnchor.gameObject.SetActive (false);
		this.screenCover.SetActive (false);
		this.isResultDialogClicked = true;
	}
}
