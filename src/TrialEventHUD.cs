/*
 * Drives the trial event map screen. Awake reads the current event, its stage count and any
 * scenario result left in the shared object store, then loads the header and chat UI and creates
 * the avatar list. Start waits a frame and fetches the player's and the guild members' progress.
 * It then fills the round label, stage buttons, members button and avatars, and picks the scenario
 * to play. The current round, stage, member ranking and per-stage members are fields shared by
 * these steps. Update shows or hides the side arrows each frame, and the handlers open dialogs or
 * start the current stage.
 */
using System.Linq;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Solleren.IteratorTasks;
using Solleren.Eagle.Network;

public class TrialEventHUD : Eagle.UI.UIBehaviour {

  #region インスペクタ変数
  
  [SerializeField]
  private Camera backUiCamera;

  [SerializeField]
  private Camera forwardUiCamera;

  [SerializeField]
  private GameObject stageButtonPrefab;

  [SerializeField]
  private List<TrialEventMapStage> stageList;

  [SerializeField]
  private TrialEventHoleDetailDialog holeDetailDialog;

  [SerializeField]
  private TrialEventTeamRankingDialog teamRankingDialog;

  [SerializeField]
  private TrialEventMapClearLogo mapClearLogo;

  [SerializeField]
  private GameObject mapAvatarListPrefab;

  [SerializeField]
  private GameObject noticeWebPanelPrefab;

  [SerializeField]
  private UILabel roundCountLabel;

  [SerializeField]
  private GameObject progressMembersRoot;

  [SerializeField]
  private GameObject progressMembersButton;

  [SerializeField]
  private UILabel progressMembersButtonLabel;

  [SerializeField]
  private UIDraggablePanel mapDraggablePanel;

  [SerializeField]
  private GameObject leftArrowRoot;

  [SerializeField]
  private GameObject rightArrowRoot;

  #endregion

  #region プライベート変数

  /// <summary>
  /// Distance in panel units from each end of the map content inside which an arrow hides or the
  /// progress members root appears.
  /// </summary>
  const float showMapSideObjectRange = 150f;
  private TRIAL_EVENT_DATA currentEvent;
  private int currentRoundCount;
  private int currentStageNumber;
  private int maxStageNumber;
  /// <summary>
  /// The three scenario values are null when the store has no entry for the key, or when the entry
  /// has another type.
  /// </summary>
  private int? scenarioRoundCount;
  private int? scenarioStageNumber;
  private string scenarioState;
  private List<TRIAL_EVENT_STAGE_DATA> stageDataList;
  /// <summary>
  /// True only when the scenario result is a clear of the final stage, e.g. with 10 stages,
  /// scenario stage 10 and state Clear.
  /// </summary>
  private bool IsLastStageClearScenario {
    get {
      return scenarioStageNumber.HasValue && scenarioStageNumber.Value == maxStageNumber && scenarioState == TrialEventScenario.Clear;
    }
  }

  private TrialEventMapAvatarList mapAvatarList;
  private List<TrialEventMemberStageInfo> memberStageList;
  /// <summary>
  /// Keyed by stage number; holds at most one other member per stage, and only members in the
  /// player's current round.
  /// </summary>
  private Dictionary<int, TrialEventMemberStageInfo> stageMapMembers;

  #endregion

  #region 基底クラスのセット

  /// <summary>
  /// When there is no current event it returns to the main menu before reading any other state.
  /// </summary>
  void Awake() {
    currentEvent = TrialEventTable.CurrentEvent;
    if(currentEvent == null) {
      Eagle.SceneSelector.CloseNowLoading();
      Eagle.SceneSelector.LoadMainMenu();
      return;
    }
    maxStageNumber = TrialEventStageTable.GetMaxStageNumber(currentEvent.code);

    // Read here but unregistered only in PlayScenario, so LoadTrialEventProgress can still use
    // them before the scenario plays.
    scenarioRoundCount = Eagle.SharedObjectManager.Get(TrialEventScenario.SharedObjectRoundCountKey) as int?;
    scenarioStageNumber = Eagle.SharedObjectManager.Get(TrialEventScenario.SharedObjectStageNumberKey) as int?;
    scenarioState = Eagle.SharedObjectManager.Get(TrialEventScenario.SharedObjectStateKey) as string;

    LoadUi2dObjects();
    SetupStageMapAvatar();
  }
  void Update() {
    UpdateMapSideObjects();
  }
  
  private IEnumerator Start() {

    yield return null;

    // The order matters: UpdateStageButtons builds stageDataList and registers avatar locators
    // before ShowStageMapAvatar reads them, and the loading screen closes before the scenario
    // starts.
    LoadTrialEventProgress(() => {
      UpdateRoundCountLabel();
      UpdateStageButtons();
      UpdateProgressMembersButton();
      ShowStageMapAvatar();
      Eagle.SceneSelector.CloseNowLoading();

      PlayScenario();
    });

  }

  #endregion

  #region プライベートメソッド

  /// <summary>
  /// clip.x is the centre of the visible window and clip.z is its width. For example, with x=400,
  /// z=800 and content width 2000 the edges are 0 and 800, so the left arrow hides, the right arrow
  /// shows and the members root hides.
  /// </summary>
  void UpdateMapSideObjects() {
    var panel = mapDraggablePanel.panel;
    var fullWidth = mapDraggablePanel.bounds.size.x;
    
    var clip = panel.clipRange;
    var clipLeft = clip.x - clip.z * 0.5f;
    var clipRight = clip.x + clip.z * 0.5f;

    leftArrowRoot.SetActive(clipLeft > showMapSideObjectRange);
    rightArrowRoot.SetActive(clipRight < fullWidth - showMapSideObjectRange);
    progressMembersRoot.SetActive(clipRight > fullWidth - showMapSideObjectRange);
  }


  /// <summary>
  /// Once the logo finishes, the trial event scene is loaded again, so the map is rebuilt from
  /// fresh progress.
  /// </summary>
  void ShowMapClearLogo() {

    mapClearLogo.Open(currentRoundCount, () => {

      Eagle.SceneSelector.LoadTrialEvent();

    });

  }

  void PlayScenario() {

    // The keys are removed first so that the next load of this screen does not see the same result
    // again.
    Eagle.SharedObjectManager.Unregister(TrialEventScenario.SharedObjectRoundCountKey);
    Eagle.SharedObjectManager.Unregister(TrialEventScenario.SharedObjectStageNumberKey);
    Eagle.SharedObjectManager.Unregister(TrialEventScenario.SharedObjectStateKey);

    // Without a complete scenario result, it only plays the Opening for the player's current
    // position.
    if(!scenarioRoundCount.HasValue || !scenarioStageNumber.HasValue || string.IsNullOrEmpty(scenarioState)) {
      TrialEventScenario.Play(TrialEventScenario.Scene.Opening, currentRoundCount, currentStageNumber, () => { });
      return;
    }

    // A final-stage clear plays the Clear scene and then the clear logo, which reloads the scene;
    // no Opening follows.
    if(IsLastStageClearScenario) {
      TrialEventScenario.Play(
        TrialEventScenario.Scene.Claer,
        scenarioRoundCount.Value,
        scenarioStageNumber.Value,
        ShowMapClearLogo
      );
      return;
    }

    // 最終ステージ以外の最終クリアシナリオ
    if(scenarioState == TrialEventScenario.Clear) {
      // After the clear scene, the Opening plays for the next stage that LoadTrialEventProgress
      // computed.
      TrialEventScenario.Play(
        TrialEventScenario.Scene.Claer,
        scenarioRoundCount.Value,
        scenarioStageNumber.Value,
        () => {
          TrialEventScenario.Play(TrialEventScenario.Scene.Opening, currentRoundCount, currentStageNumber, () => { });
        }
      );
    }
    else {
      // Any state other than Clear counts as a failure, and the state itself is passed to the
      // Failed scene before the Opening.
      TrialEventScenario.Play(
        TrialEventScenario.Scene.Failed,
        scenarioState,
        scenarioRoundCount.Value,
        scenarioStageNumber.Value,
        () => {
          TrialEventScenario.Play(TrialEventScenario.Scene.Opening, currentRoundCount, currentStageNumber, () => { });
        }
      );
    }

  }


  /// <summary>
  /// The header and the guild chat are attached under the forward UI camera.
  /// </summary>
  void LoadUi2dObjects() {
    var forwardUiTransform = forwardUiCamera.transform;
    LoadChildUI(forwardUiTransform, "UIs/HeaderUI/Header UI");
    LoadChildUI(forwardUiTransform, GuildChatUI.chatUIPath);
  }

  /// <summary>
  /// After a final-stage clear no request is made; the member collections are left empty and the
  /// map stays on the cleared stage. Otherwise two requests are chained so the members' request
  /// follows the player's own. UpdateStageMapMembers filters on the currentRoundCount that the
  /// first request sets. onComplete runs only when the chain completes.
  /// </summary>
  void LoadTrialEventProgress(Action onComplete) {
    
    if(IsLastStageClearScenario) {
      memberStageList = new List<TrialEventMemberStageInfo>();
      stageMapMembers = new Dictionary<int, TrialEventMemberStageInfo>();
      currentRoundCount = scenarioRoundCount.Value;
      currentStageNumber = scenarioStageNumber.Value;
      if(onComplete != null) {
        onComplete();
      }
      return;
    }
    
    var manager = WebAPIManager.GetInstance();
    var api = manager.WebAPI;
    var apiInterface = api.Interface;

    var characterId = manager.CharacterInfo.Id;
    var apiTask = apiInterface.GetTrialEventProgressAsync(characterId, currentEvent.code)
      .OnComplete(t => {
        if(t.IsCompleted) {
          SetCurrentStageProgress(t.Result.Stages);
        }
      });

    var guildId = manager.CharacterInfo.GuildId.Value;
    var membersApiTask = apiInterface.GetMembersTrialEventProgressAsync(guildId, currentEvent.code)
      .OnComplete(t => {
        if(t.IsCompleted) {
          SetMembersStageProgress(t.Result.Members, t.Result.Stages);
          UpdateStageMapMembers();
        }
      });
    
    // The second argument calls this method again, so both requests are repeated with the same
    // onComplete.
    api.StartTask(
      apiTask.ContinueWithTask(() => {
        return membersApiTask;
      })
      .OnComplete(t => {
        if(t.IsCompleted) {
          if(onComplete != null) {
            onComplete();
          }
        }

      }),
      () => {
        LoadTrialEventProgress(onComplete);
      },
      true
    );
  }

  // リスト内の最大値で、次のステージ情報を設定します
  private void SetCurrentStageProgress(List<CharacterTrialEventStageLogInfo> stageLogs) {
    // Starts at round 1, stage 0, and counts only Cleared logs. A log from a higher round resets
    // the stage. Example: cleared (1,3), (2,1), (1,5) gives (2,1), because (1,5) is skipped, and
    // SetNextStage turns that into (2,2). With no cleared log the result is (1,1).
    currentRoundCount = 1;
    currentStageNumber = 0;
    foreach(var log in stageLogs) {
      if(log.State != "Cleared")
        continue;
      if(log.TrialEventRound < currentRoundCount)
        continue;
      if(log.TrialEventRound > currentRoundCount)
        currentStageNumber = 0;

      currentRoundCount = Mathf.Max(currentRoundCount, log.TrialEventRound);
      currentStageNumber = Mathf.Max(currentStageNumber, log.TrialEventStageNumber);
    }

    SetNextStage(ref currentRoundCount, ref currentStageNumber);
  }

  /// <summary>
  /// Moves one stage forward and wraps past the last stage into the next round; with 10 stages,
  /// (1,10) becomes (2,1).
  /// </summary>
  private void SetNextStage(ref int roundCount, ref int stageNumber) {
    stageNumber += 1;
    if(stageNumber > maxStageNumber) {
      roundCount += 1;
      stageNumber = 1;
    }
  }

  /// <summary>
  /// Linear position across rounds; with 10 stages, round 2 stage 3 gives 13.
  /// </summary>
  private int TotalStageNumber(CharacterTrialEventStageLogInfo stageLog) {
    return (stageLog.TrialEventRound - 1) * maxStageNumber + stageLog.TrialEventStageNumber;
  }

  /// <summary>
  /// A member with a log is moved one stage forward by changing that log object in place. The
  /// sorted list then gets ranks where ties share a rank and the next distinct total adds only one,
  /// so totals 13, 13, 8 rank 1, 1, 2. boss marks members standing on the last stage.
  /// </summary>
  private void SetMembersStageProgress(List<CharacterInfo> members, List<CharacterTrialEventStageLogInfo> stageLogs) {
    memberStageList = new List<TrialEventMemberStageInfo>();

    foreach(var member in members) {
      // メンバーのプログレス情報が見つからなかった場合は初期化
      var stageLog = stageLogs.FirstOrDefault(l => l.CharacterId == member.Id);
      if(stageLog == null) {
        stageLog = new CharacterTrialEventStageLogInfo(member.Id, currentEvent.code, 1, 1, string.Empty);
      }
      else {
        // 現在のステージのプログレスを渡しているので次のステージに進める
        var roundCount = stageLog.TrialEventRound;
        var stageNumber = stageLog.TrialEventStageNumber;
        SetNextStage(ref roundCount, ref stageNumber);
        stageLog.TrialEventRound = roundCount;
        stageLog.TrialEventStageNumber = stageNumber;
      }

      var memberStageInfo = new TrialEventMemberStageInfo();
      memberStageInfo.characterInfo = member;
      memberStageInfo.stageLogInfo = stageLog;
      memberStageList.Add(memberStageInfo);
    }

    // ランキング順に並び替え
    memberStageList.Sort( (x, y) => {
      // Sorts in descending order of total stage position, so the member furthest ahead comes
      // first.
      return TotalStageNumber(y.stageLogInfo) - TotalStageNumber(x.stageLogInfo);
    });

    // 順位を設定
    var rankCount = 0;
    // Starting at int.MaxValue makes the first member in the list always rank 1.
    var prevStageNumber = int.MaxValue;
    foreach(var memberStageInfo in memberStageList) {
      if(TotalStageNumber(memberStageInfo.stageLogInfo) < prevStageNumber) {
        rankCount += 1;
        prevStageNumber = TotalStageNumber(memberStageInfo.stageLogInfo);
      }
      memberStageInfo.rank = rankCount;

      memberStageInfo.boss = memberStageInfo.stageLogInfo.TrialEventStageNumber == maxStageNumber;
    }
  }

  private void UpdateStageMapMembers() {
    var characterId = WebAPIManager.GetInstance().CharacterInfo.Id;

    // 同じステージに居るメンバーを取得
    stageMapMembers = new Dictionary<int, TrialEventMemberStageInfo>();
    // Skips the player and members in another round; when several members share a stage, the first
    // one in ranked order is kept.
    foreach(var stageInfo in memberStageList) {
      if(stageInfo.characterInfo.Id == characterId)
        continue;
      if(stageInfo.stageLogInfo.TrialEventRound != currentRoundCount)
        continue;

      var stageNumber = stageInfo.stageLogInfo.TrialEventStageNumber;
      if(!stageMapMembers.ContainsKey(stageNumber)) {
        stageMapMembers[stageNumber] = stageInfo;
      }
    }
  }

  void SetupStageMapAvatar() {
    // The avatar list renders through the back UI camera, behind the forward UI.
    mapAvatarList = (Instantiate(mapAvatarListPrefab) as GameObject).GetComponent<TrialEventMapAvatarList>();
    mapAvatarList.UiCamera = backUiCamera;
  }

  void ShowStageMapAvatar() {
    // プレイヤーの表示
    var characterInfo = WebAPIManager.GetInstance().CharacterInfo;
    var characterEquipment = WebAPIManager.GetInstance().CharacterEquipmentInfo;
    // Relies on stageDataList from UpdateStageButtons. The player stands as on an enemy stage when
    // the current stage has a replay battle.
    var isEnemyStage = stageDataList.Find(s => s.stage_number == currentStageNumber).HasClearReplayBattle;
    mapAvatarList.ShowPlayerAvatar(currentStageNumber, isEnemyStage, characterInfo, characterEquipment);

    // 他メンバーを表示
    mapAvatarList.ShowMembersAvatar(stageMapMembers.Values.ToList());
  }

  void UpdateRoundCountLabel() {
    roundCountLabel.text = currentRoundCount.ToString();
  }

  void UpdateStageButtons() {
    // Stage data is matched to map slots by index, so there must be at least as many data entries
    // for the round as there are slots.
    stageDataList = TrialEventStageTable.GetRoundStageDataList(currentEvent.code, currentRoundCount).ToList();

    for(int i = 0 ; i < stageList.Count ; i++) {
      var stage = stageList[i];
      var stageData = stageDataList[i];

      var buttonObject = LoadChildUIFromPrefab(stage.transform, stageButtonPrefab);
      var button = buttonObject.GetComponent<TrialEventMapStageButton>();
      button.onClickButton += OnClickStageButton;
      button.onClickMemberAvatar += OnClickMemberAvatar;
      button.StageNumber = stageData.stage_number;
      // Stages below the current one count as cleared, the equal one as current, and later ones
      // end up locked.
      button.IsClear = stageData.stage_number < currentStageNumber;
      button.IsCurrent = stageData.stage_number == currentStageNumber;
      if(stageData.HasClearReplayBattle) {
        button.IsEnemy = true;

        // The replay data arrives through a callback, and the button check skips the update if the
        // button object has been destroyed by then.
        stageData.GetReplayData(stageData.max_cup_position, info => {
          if(info != null && button) {
            button.UpdateCharaEnemy(info.CharacterId);
          }
        });
      }
      button.UpdateInfo();

      // The path after a stage is drawn unlocked only when that stage is cleared.
      stage.UpdateNextPath(button.IsClear);

      mapAvatarList.AddStageAvatarLocator(button.AvatarLocator);
    }


  }

  void UpdateProgressMembersButton() {
    // Counts members who have already reached a later round than the player; the button hides when
    // there are none.
    var progressMemberCount = memberStageList.Count(s => s.stageLogInfo.TrialEventRound > currentRoundCount);
    progressMembersButton.SetActive(progressMemberCount > 0);
    progressMembersButtonLabel.text = progressMemberCount.ToString();
  }

  /// <summary>
  /// Without enough expected stamina, it opens the recovery dialog with the stage cost and stops.
  /// Otherwise the Warmup scenario plays and then the stage is confirmed. For a replay battle the
  /// replay data is fetched first. The encounter cut-in plays only when warmup for this stage has
  /// not finished yet.
  /// </summary>
  void StartStage() {
    var characterInfo = WebAPIManager.GetInstance().CharacterInfo;

    var holeInfo = new CharacterHoleInfo();
    holeInfo.CharacterId = characterInfo.Id;
    holeInfo.TrialEventCode = currentEvent.code;
    holeInfo.TrialEventRoundCount = currentRoundCount;
    holeInfo.TrialEventStageNumber = currentStageNumber;

    var stageData = holeInfo.GetTrialEventStage();

    if(characterInfo.ExpectedStamina < stageData.stamina_cost) {
      RecoverStaminaDialog.Open(stageData.stamina_cost);
      return;
    }

    Action playScenario = () => {
      TrialEventScenario.Play(TrialEventScenario.Scene.Warmup, currentRoundCount, currentStageNumber, () => {
        holeInfo.SetTrialEventStage(stageData);
        characterInfo.ConfirmTrialEventStage(holeInfo);
      });
    };

    if(stageData.HasClearReplayBattle) {
      // 作りが良くないが、このダイアログから戻れないので、ダイアログを閉じてから封印演出してから召喚演出
      holeDetailDialog.SendMessage("OnCloseButton");

      stageData.GetReplayData(stageData.max_cup_position, info => {
        holeInfo.PlayRecordInfo = info;

        var warmuped = TrialEventScenario.CheckWarmupFinished(currentRoundCount, currentStageNumber);
        if(warmuped) {
          playScenario();
        }
        else {
          var encountUi = LoadChildUIFromPath(null, "UIs/Encount/Encount UI").GetComponent<EncountUI>();
          encountUi.ShowTrialEventCutIn(info, playScenario);
        }
      });
    }
    else {
      playScenario();
    }
  }

  #endregion

  #region 外部からの呼び出し

  /// <summary>
  /// The dialog gets the current stage number so it can decide whether the play button is shown or
  /// enabled; StartStage is its play callback.
  /// </summary>
  void OnClickStageButton(TrialEventMapStageButton button) {
    var stageData = stageDataList.Find(d => d.stage_number == button.StageNumber);
    holeDetailDialog.Open(stageData, currentStageNumber, StartStage);
  }

  /// <summary>
  /// Only stages that have an entry in stageMapMembers open a profile.
  /// </summary>
  void OnClickMemberAvatar(TrialEventMapStageButton button) {

    if(!stageMapMembers.ContainsKey(button.StageNumber))
      return;

    ProfileHUDManager.ShowPanel(stageMapMembers[button.StageNumber].characterInfo.Id);

  }

  void OnEventDetailButton() {
    var webPanel = LoadChildUIFromPrefab(forwardUiCamera.transform, noticeWebPanelPrefab).GetComponent<NoticeWebPanel>();
    webPanel.SetupWebView(forwardUiCamera);
    webPanel.LoadURL(UrlManager.GetWebViewUrl("TRIAL_EVENT"));
  }

  void OnTeamMemberButton() {
    teamRankingDialog.Open(memberStageList);
  }

  void OnPressReturnButton() {
    Eagle.SceneSelector.LoadMainMenu();
  }

  #endregion

}
