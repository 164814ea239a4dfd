/*
 * Stage detail popup. Open stores the stage data and play callback, shows the panel and restarts
 * its scale tween. It then fills the hole info, clear conditions, reward and play button by
 * comparing the stage number with the player's current stage. The play button calls the stored
 * callback, and closing only hides the object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TrialEventHoleDetailDialog : MonoBehaviour {
  
  #region インスペクタ変数

  [SerializeField]
  private UILabel stageNumber;
  
  [SerializeField]
  private UILabel holeName;

  [SerializeField]
  private UILabel holePar;

  [SerializeField]
  private UILabel holeDistance;

  [SerializeField]
  private UITexture holeMap;

  [SerializeField]
  private UILabel holeStamina;

  [SerializeField]
  private UILabel clearConditionLabel;

  [SerializeField]
  private UISprite rewardIcon;

  [SerializeField]
  private UILabel rewardLabel;

  [SerializeField]
  private UISprite rewardGetSprite;

  [SerializeField]
  private GameObject playButton;
  
  [SerializeField]
  private UISprite playButtonSprite;

  [SerializeField]
  private TweenScale panelTween;

  #endregion

  #region プライベート変数

  TRIAL_EVENT_STAGE_DATA stageData;
  Action onPlayButton;
  /// <summary>
  /// Tints for the play button: full white when it is the current stage, grey otherwise.
  /// </summary>
  static readonly Color32 buttonOnColor = new Color32(255, 255, 255, 255);
  static readonly Color32 buttonOffColor = new Color32(100, 100, 100, 255);

  #endregion

  #region public methods

  public void Open(TRIAL_EVENT_STAGE_DATA data, int currentStageNumber, Action onPlay) {
    stageData = data;
    this.onPlayButton = onPlay;
    gameObject.SetActive(true);
    ResetTweenScale();
    UpdateStageData();
    UpdateClearCondition();
    UpdateRewardTee(currentStageNumber);
    UpdatePlayButton(currentStageNumber);
  }
  

  #endregion

  #region private methods

  void ResetTweenScale() {
    panelTween.Reset();
    panelTween.enabled = true;
  }

  void UpdateStageData() {
    stageNumber.text = stageData.stage_number.ToString();
    holeStamina.text = stageData.stamina_cost.ToString();

    var holeData = stageData.GetHoleData();
    holeName.text = holeData.name;
    holePar.text = holeData.par.ToString();
    holeDistance.text = holeData.distance.ToString();
    holeMap.mainTexture = holeData.PickupHoleIcon();
  }

  /// <summary>
  /// クリア条件を設定
  /// </summary>
  void UpdateClearCondition() {
    var conditions = TextManager.GetString("TRIAL_EVENT_CLEAR_CONDITION_INDEX").Split('\n');

    var conditionIndex = 0;
    var conditionTexts = new List<string>();
    if(stageData.HasClearStrokeCount && conditionIndex < conditions.Length) {
      conditionTexts.Add(conditions[conditionIndex] + stageData.ClearStrokeCountText);
      ++conditionIndex;
    }
    if(stageData.HasClearPlayPoint && conditionIndex < conditions.Length) {
      conditionTexts.Add(conditions[conditionIndex] + stageData.ClearPlayPointText);
      ++conditionIndex;
    }
    if(stageData.HasClearHoleRing && conditionIndex < conditions.Length) {
      conditionTexts.Add(conditions[conditionIndex] + stageData.ClearHoleRingText);
      ++conditionIndex;
    }
    if(stageData.HasClearTimeLimit && conditionIndex < conditions.Length) {
      conditionTexts.Add(conditions[conditionIndex] + stageData.ClearTimeLimitText);
      ++conditionIndex;
    }
    if(stageData.HasClearReplayBattle && conditionIndex < conditions.Length) {
      conditionTexts.Add(conditions[conditionIndex] + stageData.ClearReplayBattleText);
      ++conditionIndex;
    }

    clearConditionLabel.text = string.Join("\n", conditionTexts.ToArray());
  }

  /// <summary>
  /// 報酬ティーを設定
  /// </summary>
  void UpdateRewardTee(int currentStageNumber) {
    var format = TextManager.GetString("TRIAL_EVENT_REWARD_TEE_COUNT");
    // Rare EP takes precedence whenever it is positive; otherwise the normal EP amount is shown,
    // even if it is zero.
    if(stageData.reward_rare_ep > 0) {
      // リワードがレアEP
      rewardIcon.spriteName = "PlatinumTee Icon";
      rewardLabel.text = string.Format(format, stageData.reward_rare_ep);
    }
    else {
      // リワードがEP
      rewardIcon.spriteName = "GoldTee Icon";
      rewardLabel.text = string.Format(format, stageData.reward_ep);
    }
    // The reward is marked as received only for stages before the current one.
    rewardGetSprite.enabled = stageData.stage_number < currentStageNumber;
  }

  /// <summary>
  /// Cleared stages hide the button. Later stages show it greyed, with its collider off so it
  /// cannot be clicked.
  /// </summary>
  void UpdatePlayButton(int currentStageNumber) {
    // クリアしているステージは非表示
    if(stageData.stage_number < currentStageNumber) {
      playButton.SetActive(false);
      return;
    }
    playButton.SetActive(true);

    // 選択ステージが現在のステージならボタンを有効化
    var isCurrentStage = stageData.stage_number == currentStageNumber;
    playButton.collider.enabled = isCurrentStage;
    playButtonSprite.color = isCurrentStage ? buttonOnColor : buttonOffColor;
  }
  #endregion

  #region 外部からの呼び出し


  /// <summary>
  /// Also reached through SendMessage from the HUD when a replay battle starts.
  /// </summary>
  void OnCloseButton() {
    gameObject.SetActive(false);
  }

  void OnPlayButton() {
    if(onPlayButton != null) {
      onPlayButton();
    }
  }
  #endregion
}
