/*
 * Builds the golf course heads-up display and switches its parts on and off as a shot is prepared,
 * played and scored. Awake finds the controller and loads every 2D panel under the 2D UI camera,
 * picking prefabs by game mode. After that, the Player and SetCameraRoot setters must be called
 * before ResetGUI or the slider and gauge handlers run, because those read the player and the
 * camera selector. Player events, camera mode changes and gauge callbacks update the panels and
 * report to the controller by SendMessage. Replay battle results step through issue, rank and
 * prize screens by swapping screen-touch handlers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Eagle;
using Eagle.UI;
using Solleren.Eagle.Network;

/// <summary>
/// Holds a reference to each HUD panel and the component that drives it; most fields are assigned
/// once in LoadUi2dObjects, and some stay null in game modes that never load them.
/// </summary>
public class GolfCourseHUD : UIBehaviour
{
	public UIParts ScreenTouchUI { get; private set; }
	private ScreenTouchPanel screenTouchPanel;

	public UIParts ClubSelectUI { get; private set; }
	private ClubSelector clubSelector;
	private GameObject clubTableUI;

	public UIParts CurveTypeSelectUI { get; private set; }
	private CurveTypeSelector curveTypeSelector;
	private GameObject curveTypeTableUI;

	public UIParts SkillSelectUI { get; private set; }
	private SkillSelectButton skillSelectButton;
	private GameObject skillTableUI;

	private SkillMpInfo skillMpInfoUI;

	public UIParts ShotGaugeUI { get; private set; }
	private ShotGauge shotGauge;
	/// <summary>
	/// Reads straight through to the gauge, so it is only valid after LoadUi2dObjects has found the
	/// ShotGauge.
	/// </summary>
	public ShotGauge.GaugeState ShotGaugeState { get { return shotGauge.State; } }
	public GameObject ShotGaugePositionPointer { get { return shotGauge.PositionPointer; } }

	public UIParts BallSpinUI { get; private set; }
	public GameObject BallSpinUIPanel { get { return ballSpin.gameObject; } }
	private BallSpin ballSpin;

	public UIParts CameraSliderUI { get; private set; }
	private UISlider cameraSlider;
	private GameObject cameraSliderThumb;
	/// <summary>
	/// Upper bound of the camera position: a slider value of 0 to 1 is scaled to 0 to 80.
	/// </summary>
	private const float cameraSliderMaxPercentage = 80f;

	private GameObject windUI;
	public GameObject WindUI { get { return windUI; } }
	private WindParameter windParameter;

	private PlayerRotationUI playerRotationUI;
	private LandInfoUI landInfoUI;
	private HoleMiniMap holeMiniMap;

	private GameObject lieUI;
	private GameObject holeScoreUI;
	private GameObject landFormUI;
	private GameObject shotTypeUI;
	private GameObject shotResultUI;
	private GameObject shotDistanceUI;
	private GameObject remainDistanceUI;
	private GameObject holeInfoUI;
	private GameObject playerNameUI;
	private GolfPlayerInfo playerInfo;
	private GolfPlayerInfo enemyInfo;
	private TrialStageObjectiveListUI trialStageObjectiveListUI;
	private UILabel stageInfoLabel;
	private GameObject memberNameUI;
	private GameObject replayBattleHoleResultUI;
	private GameObject singlePlayResultDialog;
	private GameObject ppBoard;
	private GameObject teamEventComboUI;
	private GameObject replayBattleHoleSetInfo;
	private GameObject issueResultAnchor;
	private ReplayBattleRankResult rankResult;
	private ReplayBattlePrize prizeResult;
	private GameObject playMenuButton;
	private PlayMenu playMenuUI;
	private GameObject holeSetStartInfoUI;

	private CameraSelector cameraRoot;

	/// <summary>
	/// Only loaded in nightmare mode, so SetHoleInfo and SetNightmareStageTotalStrokeCount depend
	/// on that mode.
	/// </summary>
	private NightmareStageCount nightmareStageCount = null;
	private NightmareStrokeCount nightmareStrokeCount = null;

    /// <summary>
    /// Loaded from a different prefab in nightmare mode, and destroyed after its wipe-out animation
    /// ends.
    /// </summary>
    public HoleWipeUI WipeUI { get; private set; }

	/// <summary>
	/// Ball position in 2D UI coordinates, with the origin at the screen centre; see
	/// GetBallPosition.
	/// </summary>
	public Vector3 BallPosition {
		get {
			return GetBallPosition();
		}
	}

	private GameObject homeButton = null;

	public bool PVMode { get; private set; }

	public UICamera UiCamera2d { get; private set; }
	public UICamera UiCamera3d { get; private set; }

	/// <summary>
	/// Resource folder that LoadUi2dObjects prefixes to every HUD prefab path.
	/// </summary>
	private static readonly string basePath = "UIs/GolfCourseHUD/";

	/// <summary>
	/// Moves the club, shot angle and assisted power handlers from the previous player to the new
	/// one, so only the current player drives the HUD. The value is dereferenced right away, so it
	/// must not be null, and Awake must already have loaded the distance panels.
	/// </summary>
	public GolfPlayer Player {
		get { return player; }
		set {
			if (player != null) {
				player.onChangeGolfClub -= OnChangeGolfClub;
				player.onChangeShotAngle -= OnChangeShotAngle;
				player.onChangeAssistedShotPower -= OnChangeAssistedShotPower;
			}

			player = value;

			player.onChangeGolfClub += OnChangeGolfClub;
			player.onChangeShotAngle += OnChangeShotAngle;
			player.onChangeAssistedShotPower += OnChangeAssistedShotPower;

			shotDistanceUI.GetComponent<DistanceLabel>().Player = player;
			remainDistanceUI.GetComponent<CupDirectionInfo>().Player = player;

			// The mini map only exists once SetHoleMiniMap has loaded it, so it may still be null
			// here.
			if (holeMiniMap != null) {
				holeMiniMap.Player = player;
			}
		}
	}

	private GolfPlayer player;

	public GolfCourseController Controller { get; private set; }

	/// <summary>
	/// Loads the panels first because SetFsmVariables hands them to the tutorial state machine; the
	/// FSM variables are filled only when a tutorial FSM exists.
	/// </summary>
	private void Awake()
	{
		// Depends on a scene object named "Controller" that carries a GolfCourseController.
		Controller = GameObject.Find("Controller").GetComponent<GolfCourseController>();
		LoadUi2dObjects();
		if (TutorialManager.Instance.Fsm != null)
		{
			SetFsmVariables();
		}
	}
	

	/// <summary>
	/// Publishes HUD objects to the PlayMaker tutorial FSM under fixed variable names, so the
	/// tutorial can point at the shot button, skill table, camera slider and so on. Each name must
	/// match a variable defined in that FSM.
	/// </summary>
	private void SetFsmVariables(){
		HutongGames.PlayMaker.FsmVariables fsmVariables = TutorialManager.Instance.Fsm.FsmVariables;
		fsmVariables.GetFsmGameObject("ShotGaugeButton").Value =shotGauge.ShotButton;
		fsmVariables.GetFsmGameObject("PowerAssistFlag").Value = shotGauge.powerAssistPointer;
		fsmVariables.GetFsmGameObject("SinglePlayResult").Value = singlePlayResultDialog;
		fsmVariables.GetFsmGameObject("skillButton").Value = skillSelectButton.gameObject;
		fsmVariables.GetFsmGameObject("SkillTableUI").Value = skillTableUI;
		fsmVariables.GetFsmGameObject ("cameraSlider").Value = cameraSlider.gameObject;
		fsmVariables.GetFsmGameObject ("cameraSliderThmb").Value = cameraSliderThumb;
		fsmVariables.GetFsmGameObject ("2DUICamera").Value = UiCamera2d.gameObject;
		fsmVariables.GetFsmObject("GolfCourseHUD Component").Value = GetComponent<GolfCourseHUD>();
	}

	/// <summary>
	/// Only the address and putting modes allow the camera slider and player rotation; Appearance
	/// and any other mode switch both off.
	/// </summary>
	public void OnCameraChanged(CameraSelector.CameraMode mode)
	{
		bool sliderActive = false;
		switch (mode)
		{
		// When the hole appears, the wipe is played out and the hole set start panel is hidden.
		// The combo panel exists only in the default single play branch, so it is null-checked.
		case CameraSelector.CameraMode.Appearance:

			WipeOut();
			holeSetStartInfoUI.SetActive(false);
			if (teamEventComboUI) {
				teamEventComboUI.SetActive(false);
			}
			break;

		case CameraSelector.CameraMode.PlayerAddress:
		case CameraSelector.CameraMode.PlayerPutting:
			sliderActive = true;

			// Entering address or putting rebuilds the whole shot-preparation HUD through
			// ResetGUI.
			WipeOut();
			ResetGUI();
			break;
		}
		SetCameraSliderActive(sliderActive);
		SetPlayerRotationActive(sliderActive);
	}

	/// <summary>
	/// The wipe object is destroyed once its animation calls back, and later calls return early
	/// because the destroyed object then compares equal to null. The check inside the callback
	/// covers the case where it was already destroyed before the animation ended.
	/// </summary>
	private void WipeOut()
	{
		if(WipeUI == null){
			return;
		}

		WipeUI.WipeOut(() => { 
            if (WipeUI != null) {
                Destroy(WipeUI.gameObject); 
            } 
        });
	}

	/// <summary>
	/// These helpers only add handlers to the touch panel and never remove them, so a caller that
	/// registers twice is called twice.
	/// </summary>
	public void AddFirstTouchScreenEventReceiver(System.Action onFirstTouchScreen)
	{
		screenTouchPanel.onFirstTouchScreen += onFirstTouchScreen;
	}

	public void AddDragScreenEventReceiver(System.Action<Vector2> onDragScreen)
	{
		screenTouchPanel.onDragScreen += onDragScreen;
	}

	public void AddLeaveScreenEventReceiver(System.Action onLeaveScreen)
	{
		screenTouchPanel.onLeaveScreen += onLeaveScreen;
	}

	/// <summary>
	/// Forwards the four rotation events of the player rotation panel to the caller; both the begin
	/// and end handlers are needed to bracket a drag.
	/// </summary>
	public void SetPlayerRotationUIEventReceiver(System.Action onBeginRotation, System.Action<float> onRotation, System.Action<float> onMoveLandingPoint, System.Action onEndRotation)
	{
		playerRotationUI.onBeginRotation += onBeginRotation;
		playerRotationUI.onEndRotation += onEndRotation;
		playerRotationUI.onRotation += onRotation;
		playerRotationUI.onMoveLandingPoint += onMoveLandingPoint;
	}

	/// <summary>
	/// Must be called before ResetGUI, the slider handlers and OnPressShotGaugeButton, which all
	/// read cameraRoot.
	/// </summary>
	public void SetCameraRoot(CameraSelector cameraRoot)
	{
		this.cameraRoot = cameraRoot;

		// カメラアングルの変更をイベント登録
		cameraRoot.onCameraChanged += OnCameraChanged;

		// ピンチイベントをカメラに登録
		screenTouchPanel.onPinchScreen += cameraRoot.OnPinch;
	}

	public void SetHeightGridController(HeightGridController heightGrid)
	{
		landInfoUI.SetHeightGridController(heightGrid);
	}

	/// <summary>
	/// Hides the shot type label together with the shot result panel when the label animation ends.
	/// </summary>
	private void OnShotTypeLabelFinished()
	{
		shotTypeUI.SetActive(false);
		shotResultUI.SetActive(false);
	}

	/// <summary>
	/// Hides the score panels first and then tells the controller the hole score animation has
	/// finished, so the controller can move on.
	/// </summary>
	private void OnHoleScoreLabelFinished()
	{
		holeScoreUI.SetActive(false);
		shotResultUI.SetActive(false);

		Controller.SendMessage("FinishedHoleScoreTween");
	}

	private void FinishedPlayPointPerform()
	{
		Controller.SendMessage("FinishedPlayPointPerform");
	}

	// ================================================
	/**
	 * ゴルフクラブを選択する
	 */
	private void OnSelectGolfClub(GolfClubEnum golfClub)
	{
		Controller.SendMessage("SelectGolfClub", golfClub);
	}
	/// <summary>
	/// When the player switches clubs, this keeps the club icon, the nice-shot band and the gauge's
	/// distance readout in step with the new club, then refreshes the lie panel.
	/// </summary>
	private void OnChangeGolfClub(GolfPlayer player) {
		SelectClub(player.CurrentClub);
		SetShotGaugeNiceShotRange(GolfEngine.GetNiceShotRange(player));
		SetShotGaugeShotDistance(player.CurrentClub.Distance);
		UpdateGroundStatus();
	}

	/**
	 * シューティング角度を変更する
	 */
	private void OnChangeShotAngle(GolfPlayer player) {
		// The lie panel shows the ground tilt under the ball, so it is refreshed whenever the shot
		// angle changes.
		UpdateGroundTilt(player.GolfBall.GroundTilt);
	}

	private void OnChangeAssistedShotPower(GolfPlayer player) {
		// Clamped to 0..1 because the gauge hint is a fraction of full power; for example, an
		// assisted power of 1.3 is shown as 1.
		SetShotGaugePowerHint(Mathf.Clamp01(player.AssistedShotPower));
	}

	// ================================================
	/**
	 * ショットゲージボタンでゲージの状態を変更する
	 */
	private void OnPressShotGaugeButton()
	{
		// The gauge changes state only when the current camera allows a shot, but the slider reset
		// and the address camera request happen either way.
		if (cameraRoot.IsShottableCamera()) {
			shotGauge.SendMessage("ChangeShotGaugeState");
		}
		// A camera pulled back with the slider is returned to 0 before the camera goes back to the
		// address view.
		if (cameraRoot.cameraPos > 0) {
			ResetCameraSlider();
		}
		cameraRoot.SendMessage("OnPlayerAddress");

		TutorialManager.Instance.SendEvent ("ON PRESS SHOT GAUGE BUTTON");
	}

	/**
	 * ゲージの状態がfillに変わったらショットの決定作業から抜ける
	 */
	private void OnShotGaugeStart()
	{
		// Once the gauge starts filling, all selection panels, the slider and the rotation control
		// are hidden so the shot cannot change while it is in progress.
		ShowMapButton(false);

		ClubSelectUI.gameObject.SetActive(false);
		CurveTypeSelectUI.gameObject.SetActive(false);
		SkillSelectUI.gameObject.SetActive(false);
		SetCameraSliderActive(false);
		SetPlayerRotationActive(false);

		Controller.SendMessage("OnShotGaugeStart");
	}

	private void OnSelectShotGaugePower()
	{
		Controller.SendMessage("OnSelectShotGaugePower");
	}

	/**
	 * ゲージの状態がストップに戻ったらショットの決定作業に戻る
	 */
	private void OnShotGaugeCancel()
	{
		// Cancelling brings back the full preparation HUD before the controller is told about it.
		ResetGUI();
		Controller.SendMessage("OnShotGaugeCancel");
	}

	// ================================================
	/**
	 * ショット終了後
	 */
	private void OnShotGaugeFinish(ShotStatus status)
	{
		// HideGUI with afterShot true keeps the gauge, wind, lie and hole info visible and hides
		// only the shot button and the selection panels; the shot distance label is then shown.
		HideGUI(true);
		ShowShotDistance();
		Controller.SendMessage("OnShotGaugeFinish", status);
	}

	// ================================================
	/**
	 * カーブ種別の変更
	 */
	private void OnChangeShotCurveType(SHOT_CURVE_DATA type)
	{
		// Stored on the player, and ResetGUI later reads it back to set the curve icon.
		Player.ShotCurveType = type;
	}

	/**
	 * Skill種別の変更
	 */
	public void OnChangeSkillSelect(SkillInfo info)
	{
		// Refreshes the MP panel for the chosen skill; wired to the skill table's selection event
		// in LoadUi2dObjects.
		skillMpInfoUI.UpdateInfo(Player, info);
	}

	// ================================================
	/**
	 * カメラスライダの値が変更されたらカメラの位置を変える
	 */
	public void OnSliderChange(float input) {
		// A slider value of 0.5 gives cameraPos 40, and 1 gives the maximum of 80.
		cameraRoot.cameraPos = input * cameraSliderMaxPercentage;
		var isOnGreen = player.GolfBall.IsOnGreen();
		var isApproachShot = GolfEngine.IsApproachShot(player.GolfBall);

		// The vertical rotation control follows the camera position only for normal shots; on the
		// green or for an approach shot it is left unchanged.
		if (!isOnGreen && !isApproachShot) {
			playerRotationUI.SetVerticallyActive(cameraRoot.cameraPos);
		}
	}

	void OnPressSliderThumb(GameObject go, bool isPressed)
	{
		// Tutorial events are sent only when the thumb is released. The threshold is 80 × 0.8 =
		// 64: a cameraPos of 72 sends "CHANGE SLIDER", while 0 sends both "IMPERFECT CHANGE
		// SLIDER" and "ON PRESS SHOT GAUGE BUTTON", since the first test also passes.
		if (!isPressed) {
			if (cameraRoot.cameraPos < (cameraSliderMaxPercentage * 0.8f)) {
				TutorialManager.Instance.SendEvent ("IMPERFECT CHANGE SLIDER");
			}
			if (cameraRoot.cameraPos >= (cameraSliderMaxPercentage * 0.8f)) {
				TutorialManager.Instance.SendEvent ("CHANGE SLIDER");
			} else if (cameraRoot.cameraPos == 0) {
				TutorialManager.Instance.SendEvent ("ON PRESS SHOT GAUGE BUTTON");
			}
		}
	}

	private void OnInvokeSkillButton()
	{
		Controller.UseSkillCount();
	}

	/// <summary>
	/// Live play skips the cut-in when the player has turned it off in preferences, but a replay
	/// always shows it. After the cut-in is spawned under the 2D camera, the coroutine waits one
	/// second before it returns control.
	/// </summary>
	public IEnumerator ShowCutIn(SkillInfo skill, bool replay) {
		if(replay == false && PlayerPrefsManager.GetBool<PlayerPrefsManager.AppKey>(PlayerPrefsManager.AppKey.SkillCutInDisabled)){
			yield break;
		}
		// The 2D camera is looked up again here, which reassigns UiCamera2d to the same child path
		// used in LoadUi2dObjects.
		UiCamera2d			= transform.FindChild("2D UI Objects/2D UI Camera").GetComponent<UICamera>();
		Transform parent	= UiCamera2d.transform;
		GameObject CutIn = LoadChildUI(parent, "UIs/GolfCourseHUD/2DParts/Skill Cutin UI");
		CutIn.GetComponent<SkillCutInUI>().SetInfo(skill);
		CutIn.SetActive (true);
		yield return new WaitForSeconds (1.0f);//最初の空白分
	}

	// ================================================
	/**
	 * ゴルフUIを作成する
	 */
	private void LoadUi2dObjects()
	{
		UiCamera2d			= transform.FindChild("2D UI Objects/2D UI Camera").GetComponent<UICamera>();
		UiCamera3d			= transform.FindChild("3D UI Objects/3D UI Camera").GetComponent<UICamera>();
		Transform parent	= UiCamera2d.transform;

		// Screen Touch UI
		ScreenTouchUI = LoadChildUI(parent, basePath + "2DParts/Screen Touch UI").GetComponent<UIParts>();
		// Several parts keep the UIParts root, used for showing and hiding, apart from the
		// component found beneath it, used for behaviour.
		screenTouchPanel = ScreenTouchUI.gameObject.GetComponentInChildren<ScreenTouchPanel>();

		// Club Select UI
		ClubSelectUI = LoadChildUI(parent, basePath + "2DParts/Club Select UI").GetComponent<UIParts>();
		clubSelector = ClubSelectUI.gameObject.GetComponentInChildren<ClubSelector>();
		clubTableUI = LoadChildUI(parent, basePath + "2DParts/Club Table UI");

		// Curve Type Select UI
		CurveTypeSelectUI = LoadChildUI(parent, basePath + "2DParts/Curve Type Select UI").GetComponent<UIParts>();
		curveTypeSelector = CurveTypeSelectUI.GetComponentInChildren<CurveTypeSelector>();
		curveTypeTableUI = LoadChildUI(parent, basePath + "2DParts/Curve Type Table UI");

		// Skill Select UI
		SkillSelectUI = LoadChildUI(parent, basePath + "2DParts/Skill Select UI").GetComponent<UIParts>();
		skillSelectButton = SkillSelectUI.gameObject.GetComponentInChildren<SkillSelectButton>();
		skillTableUI = LoadChildUI(parent, basePath + "2DParts/Skill Select View");
		skillMpInfoUI = LoadChildUI(parent, basePath + "2DParts/Skill Mp Info UI").GetComponent<SkillMpInfo>();

		// Subscribed once here, so each skill table selection refreshes the MP panel.
		skillTableUI.GetComponent<SkillTableUI>().onChangeSkillSelect += OnChangeSkillSelect;

		// Shot Gauge UI
		ShotGaugeUI = LoadChildUI(parent, basePath + "2DParts/Shot Gauge UI").GetComponent<UIParts>();
		shotGauge = ShotGaugeUI.gameObject.GetComponentInChildren<ShotGauge>();

		// Player Rotation UI
		playerRotationUI = LoadChildUI(parent, basePath + "2DParts/Player Rotation UI").GetComponent<PlayerRotationUI>();

		// Land Info UI(Lie + ApproachMode UI)
		landInfoUI = LoadChildUI(parent, basePath + "2DParts/Land Info UI").GetComponent<LandInfoUI>();

		// Others
		holeScoreUI = LoadChildUI(parent, basePath + "2DParts/Hole Score Texture UI");
		landFormUI = LoadChildUI(parent, basePath + "2DParts/Land Form Texture UI");
		shotResultUI = LoadChildUI(parent, basePath + "2DParts/Shot Result UI");
		shotDistanceUI = LoadChildUI(parent, basePath + "2DParts/Shot Distance UI");
		remainDistanceUI = LoadChildUI(parent, basePath + "2DParts/Remain Distance UI");
		holeInfoUI = LoadChildUI(parent, basePath + "2DParts/Hole Information UI");

		playMenuButton = LoadChildUI(parent, basePath + "2DParts/Play Menu UI/Menu Button Anchor");

		// Nightmare mode gets its own wipe, plus a title and stage/stroke counters nested inside
		// the hole information panel; every other mode gets the standard wipe only.
		if (Eagle.GameMode.IsNightmare) {
			
			WipeUI = LoadChildUI(parent, basePath + "2DParts/Hole Set Start Info UI/Nightmare Hole wipe Info UI")
				.GetComponent<HoleWipeUI>();
			LoadChildUI(holeInfoUI.transform, basePath + "2DParts/Nightmare/Nightmare Title");

			GameObject stageCountUI = LoadChildUI(holeInfoUI.transform, basePath + "2DParts/Nightmare/Nightmare Stage Count");
			nightmareStageCount = stageCountUI.GetComponentInChildren<NightmareStageCount>();
			nightmareStrokeCount = stageCountUI.GetComponentInChildren<NightmareStrokeCount>();

		} else {
			
			WipeUI = LoadChildUI(parent, basePath + "2DParts/Hole Set Start Info UI/Hole wipe Info UI")
				.GetComponent<HoleWipeUI>();
		}

		homeButton = LoadChildUI(parent, "UIs/HeaderUI/Result Home Button Anchor");

		// Trial stages use their own menu and load the objective list; in every other mode
		// trialStageObjectiveListUI stays null, which is why the later code tests it before use.
		if (Eagle.GameMode.IsTrialStage) {
			playMenuUI = LoadChildUI(parent, basePath + "2DParts/Play Menu UI/Trial Stage Menu Anchor").GetComponent<PlayMenu>();
			trialStageObjectiveListUI = LoadChildUI(parent, basePath + "2DParts/Trial Stage Objective List UI").GetComponent<TrialStageObjectiveListUI>();
		} else {
			playMenuUI = LoadChildUI(parent, basePath + "2DParts/Play Menu UI/Menu Anchor").GetComponent<PlayMenu>();
		}

		// The two-player info panel is used for replay battles and for trial stages that carry
		// enemy data. The Player and Enemy entries are found by child object name, so renaming
		// them in the prefab leaves these fields null.
		if (Eagle.GameMode.IsReplayBattle || (Eagle.GameMode.IsTrialStage && Controller.CharacterHoleInfo.IsEnemyDataPresent())) {

			playerNameUI = LoadChildUI(parent, basePath + "2DParts/Golf Player Info UI");

			GolfPlayerInfo[] playerInfoList = playerNameUI.GetComponentsInChildren<GolfPlayerInfo>();
			playerInfo = playerInfoList.FirstOrDefault((i) => i.name == "Player");
			enemyInfo = playerInfoList.FirstOrDefault((i) => i.name == "Enemy");

			stageInfoLabel = playerNameUI.transform.FindChild("Player List Panel/Label").GetComponent<UILabel>();

			// A trial stage with an enemy hides the stage label and the versus info and puts the
			// objective list into battle mode.
			if (Eagle.GameMode.IsTrialStage) {
				stageInfoLabel.gameObject.SetActive(false);
				playerNameUI.transform.FindChild("Player List Panel/vs set info").gameObject.SetActive(false);
				trialStageObjectiveListUI.SetBattleMode();
				holeSetStartInfoUI = LoadChildUI(parent, basePath + "2DParts/Hole Set Start Info UI/Trial Stage Hole Set Start Info UI");
			}
		} else if (Eagle.GameMode.IsTrialStage) {
			playerNameUI = LoadChildUI(parent, basePath + "2DParts/Player Name UI");
			holeSetStartInfoUI = LoadChildUI(parent, basePath + "2DParts/Hole Set Start Info UI/Trial Stage Hole Set Start Info UI");
		} else if (Eagle.GameMode.IsNightmare) {
			playerNameUI = LoadChildUI(parent, basePath + "2DParts/Player Name UI");
			holeSetStartInfoUI = LoadChildUI(parent, basePath + "2DParts/Hole Set Start Info UI/Nightmare Hole Set Start Info UI");
		} else {
			playerNameUI = LoadChildUI(parent, basePath + "2DParts/Player Name UI");
			holeSetStartInfoUI = LoadChildUI(parent, basePath + "2DParts/Hole Set Start Info UI/Single Play Hole Set Start Info UI");
			teamEventComboUI = LoadChildUI(parent, basePath + "2DParts/Chance Time GolfCourse");
		}
			
		// Replay battles load the result screens and set holeSetStartInfoUI here, because the
		// branch above leaves it unset for them.
		if (Eagle.GameMode.IsReplayBattle) {
			replayBattleHoleSetInfo = LoadChildUI(parent, basePath + "2DParts/ReplayBattle/Replay Battle Hole Set Info");
			issueResultAnchor = LoadChildUI(parent, basePath + "2DParts/Replay Battle Hole Set Result UI/Issue Result UI");
			rankResult = LoadChildUI(parent, basePath + "2DParts/Replay Battle Hole Set Result UI/Rank Result UI").GetComponent<ReplayBattleRankResult>();
			prizeResult = LoadChildUI(parent, basePath + "2DParts/Replay Battle Hole Set Result UI/Prize Result UI").GetComponent<ReplayBattlePrize>();
			holeSetStartInfoUI = LoadChildUI(parent, basePath + "2DParts/Hole Set Start Info UI/Replay Battle Hole Set Start Info UI");
		}
		singlePlayResultDialog = LoadChildUI(parent, basePath + "2DParts/Single Play Result");
		replayBattleHoleResultUI = LoadChildUI(parent, basePath + "2DParts/Replay Battle Hole Result UI/Replay Battle Hole Result UI");

		GameObject cameraSliderUI = LoadChildUI(parent, basePath + "2DParts/Camera Slider UI");
		cameraSlider = cameraSliderUI.GetComponentInChildren<UISlider>();
		// The slider reports value changes to this object, where they reach OnSliderChange; thumb
		// presses come through the listener below to OnPressSliderThumb.
		cameraSlider.eventReceiver = this.gameObject;
		cameraSliderThumb = cameraSlider.GetComponentInChildren<UIImageButton>().gameObject;
		CameraSliderUI = cameraSliderUI.GetComponent<UIParts>();
		cameraSliderUI.GetComponent<UIEventListener>().onPress += OnPressSliderThumb;

		shotTypeUI = LoadChildUI(parent, basePath + "2DParts/Shot Type UI");

		windUI = LoadChildUI(parent, basePath + "2DParts/Wind UI");
		windParameter = windUI.GetComponentInChildren<WindParameter>();

		lieUI = LoadChildUI(parent, basePath + "2DParts/Lie UI");

		BallSpinUI = LoadChildUI(parent, basePath + "2DParts/Ball Spin UI").GetComponent<UIParts>();
		ballSpin = BallSpinUI.gameObject.GetComponentInChildren<BallSpin>();

		ppBoard = LoadChildUI(parent, basePath + "2DParts/Pp Board");
	}



	/**
	 * GUIを初期化する
	 */
	public void ResetGUI()
	{
		// 以下のUIを非表示
		holeScoreUI.SetActive(false);
		landFormUI.SetActive(false);
		shotTypeUI.SetActive(false);
		shotResultUI.SetActive(false);
		shotDistanceUI.SetActive(false);
		// ShowCupInfo activates the remaining distance panel before refreshing it, because its
		// update methods do nothing while the panel is inactive.
		ShowCupInfo();
		ShowHoleInfo();
		ShowPlayerName();
		ShowMemberName();
		singlePlayResultDialog.SetActive(false);
		replayBattleHoleResultUI.SetActive(false);
		holeSetStartInfoUI.SetActive(false);
		playMenuButton.SetActive(true);

		SetWindUIActive(true);
		// This also hides the gauge, which is shown again near the end of this method, so the
		// order of these calls matters.
		SetAfterShotUIActive(false);
		ballSpin.Reset();


		// MPと使用可能なスキルの取得、変更
		SkillSelectUI.gameObject.SetActive(true);
		// A player with no chosen skill falls back to SkillInfo.Empty, so the skill button always
		// gets a value.
		SetSkillIcon(Player.UseSkill ?? SkillInfo.Empty);
		skillMpInfoUI.gameObject.SetActive(true);
		skillMpInfoUI.UpdateInfo(Player);

		if (trialStageObjectiveListUI) {
			trialStageObjectiveListUI.gameObject.SetActive(true);
		}

		// グリーンの状態によってクラブ選択、地面状況を表示
		if(Player.GolfBall.FixedGroundType == GroundType.Green){
			ClubSelectUI.gameObject.SetActive (false);
			ShowMapButton(false);
			lieUI.SetActive(false);
		}else{
			ClubSelectUI.gameObject.SetActive (true);
			ShowMapButton(true);
			lieUI.SetActive(true);
			UpdateGroundStatus();
		}

		// パターか否かによってカーブ種別を表示
		if(Player.CurrentClub.IsPutter ()){
			CurveTypeSelectUI.gameObject.SetActive(false);
		}else{
			CurveTypeSelectUI.gameObject.SetActive(true);
			SetCurveTypeIcon(player.ShotCurveType);
		}

		// 最後にゲージのUIを初期状態で表示
		ShowShotGauge(true);
		shotGauge.Reset(Player);

		// The slider and rotation are allowed only in the address or putting camera; each setter
		// also forces them off for a replay player.
		bool isCameraTouchable = (cameraRoot.Mode == CameraSelector.CameraMode.PlayerAddress
			|| cameraRoot.Mode == CameraSelector.CameraMode.PlayerPutting);
		SetCameraSliderActive(isCameraTouchable);
		SetPlayerRotationActive(isCameraTouchable);
		CheckLandInfoApproachMode();
	}

	/**
	 * 全てのGUIを非表示にする
	 */
	public void HideGUI(bool afterShot = false)
	{
		if (afterShot) {
			ShowShotButton(false);
		} else {
			ShowShotGauge(false);
			lieUI.SetActive(false);
			windUI.SetActive(false);
			holeInfoUI.SetActive(false);
			playerNameUI.SetActive(false);

			if (trialStageObjectiveListUI) {
				trialStageObjectiveListUI.gameObject.SetActive(false);
			}
		}

		ClubSelectUI.gameObject.SetActive(false);
		clubTableUI.SetActive(false);

		CurveTypeSelectUI.gameObject.SetActive(false);
		curveTypeTableUI.SetActive(false);

		SkillSelectUI.gameObject.SetActive(false);
		skillTableUI.SetActive(false);
		skillMpInfoUI.gameObject.SetActive(false);

		ShowMapButton(false);

		BallSpinUI.gameObject.SetActive(false);

		holeScoreUI.SetActive(false);
		landFormUI.SetActive(false);
		shotTypeUI.SetActive(false);
		shotResultUI.SetActive(false);
		shotDistanceUI.SetActive(false);
		remainDistanceUI.SetActive(false);

		playMenuButton.SetActive(false);

		// These result panels exist only in replay battle mode, so touching them in other modes
		// would fail.
		if (Eagle.GameMode.IsReplayBattle) {
			replayBattleHoleSetInfo.SetActive(false);
			issueResultAnchor.SetActive(false);
			rankResult.gameObject.SetActive(false);
			prizeResult.gameObject.SetActive(false);
		}

		if (memberNameUI != null) {
			memberNameUI.SendMessage("Hide");
		}

		singlePlayResultDialog.SetActive(false);
		replayBattleHoleResultUI.SetActive(false);
		holeSetStartInfoUI.SetActive(false);

		SetCameraSliderActive(false);
		SetPlayerRotationActive(false);

		landInfoUI.gameObject.SetActive(false);
		homeButton.SetActive(false);
	}

	/**
	 * MPを回復する
	 */
	public IEnumerator MpRecoverHUDAnimation(int beforePoint, int recoverPoint){
		// Returns the MP panel's own coroutine, so the caller has to run it for the animation to
		// play.
		return skillMpInfoUI.MpRecoverAnimation (beforePoint, recoverPoint);
	}

	/**
	 * 距離計をセットする
	 */
	public void SetHoleMiniMap(GameObject prefab)
	{
		if (prefab == null) {
			return;
		}

		var parent = UiCamera2d.transform;

		holeMiniMap = UIBehaviour.LoadChildUIFromPrefab(parent, prefab).GetComponent<HoleMiniMap>();

		cameraRoot.onCameraChanged += holeMiniMap.OnCameraChanged;
	}

	/**
	 * 風UIの有効化/無効化を行う
	 */
	public void SetWindUIActive(bool isActive)
	{
		windUI.SetActive(isActive);
	}

	/**
	 * ショット後UIの有効化/無効化を行う
	 */
	public void SetAfterShotUIActive(bool isActive)
	{
		BallSpinUI.gameObject.SetActive(isActive);
		lieUI.SetActive(false);
		ShowShotGauge(false);

		if (isActive) {
			TutorialManager.Instance.SendEvent("ACTIVE BALL SPIN UI");
			ballSpin.SpinPowerLimit = Player.SpinPowerLimit;
		}
	}

	/**
	 * 風の情報を設定する
	 */
	public void InitWindParameter(float angle, float velocity)
	{
		windParameter.Angle = angle;
		windParameter.Velocity = velocity;
	}

	// クラブ選択
	public void SelectClub(GolfClub club)
	{
		clubSelector.SetClub(club.Club);
	}

	/**
	 * ナイスショットのラベルを表示する
	 */
	public void ShowNiceShotLabel()
	{
		shotTypeUI.SetActive(true);
		shotTypeUI.SendMessage("OnNiceShot");
	}

	/**
	 * オートパット状態のラベルを表示する
	 */
	public void ShowAutoPutLabel()
	{
		shotTypeUI.SetActive(true);
		shotTypeUI.SendMessage("OnAutoPut");
	}

	/// <summary>
	/// Shows the landing ground and remaining distance, then hides them after 2 seconds through
	/// HideLandFormLabel, which starts the play point display.
	/// </summary>
	public void ShowLandFormLabel(GroundType type)
	{
		landFormUI.SetActive(true);
		landFormUI.BroadcastMessage("StartAnimation", new LandFormTexture.LandFormInfo(type, Player.GolfBall.RemainDistance));

		Invoke("HideLandFormLabel", 2f);
	}

	private void HideLandFormLabel()
	{
		landFormUI.SetActive(false);
		shotResultUI.SetActive(false);

		PlayPointDirector.instance.Play();
	}

	/// <summary>
	/// The score texture is started only after its panel is active, because it is found among the
	/// panel's children.
	/// </summary>
	public void ShowHoleScoreLabel(int strokeCount, int score)
	{
		holeScoreUI.SetActive(true);

		var texture = holeScoreUI.GetComponentInChildren<HoleScoreTexture>();
		texture.StartAnimation(strokeCount, score);
	}

	public void SetShotGaugePowerHint(float power)
	{
		shotGauge.SetPowerHint(power);
	}

	public void SetShotGaugeNiceShotRange(float range)
	{
		shotGauge.SetNiceShotRange(range);
	}

	public void SetShotGaugeShotDistance(float distance)
	{
		shotGauge.SetShotDistance(distance);
	}

	public IBallSpin GetBallSpin(){
		return ballSpin;
	}
	/// <summary>
	/// Passes the flick direction and power to the spin control; GetBallSpin exposes the same
	/// object through its interface.
	/// </summary>
	public void SetBallSpinParam(Vector2 dir, int power)
	{
		ballSpin.SetFlickDirection(dir, power);
	}

	public void ShowShotDistance()
	{
		shotDistanceUI.SetActive(true);
	}

	public void ShowCupInfo()
	{
		remainDistanceUI.SetActive(true);

		UpdateRemainDistance();
		UpdateCupHeight();
	}

	public void ShowPlayPoint()
	{
		shotResultUI.SetActive(true);
		shotResultUI.SendMessage("UpdatePlayPointGainLabel");
	}

	/// <summary>
	/// A missing player or a replay player always keeps the slider hidden. The slider is reset to 0
	/// only when it goes from hidden to shown, so a slider that is already visible keeps its
	/// position.
	/// </summary>
	public void SetCameraSliderActive(bool isActive)
	{
		if (Player == null || Player.IsReplay)
		{
			isActive = false;
		}

		if (isActive && CameraSliderUI.gameObject.activeInHierarchy == false)
		{
			ResetCameraSlider();
		}

		CameraSliderUI.gameObject.SetActive(isActive);
	}
	public void ResetCameraSlider()
	{
		// ForceUpdate makes the slider apply the value right away, which also reports the change
		// to this object through the event receiver.
		cameraSlider.sliderValue = 0f;
		cameraSlider.ForceUpdate();
	}
	public void SetPlayerRotationActive(bool isActive)
	{
		if (Player == null || Player.IsReplay)
		{
			isActive = false;
		}
		playerRotationUI.SetActive(isActive);

	}

	/// <summary>
	/// Does nothing until both the player and the land info panel exist.
	/// </summary>
	public void CheckLandInfoApproachMode() {
		if (Player == null || landInfoUI == null) return;
		landInfoUI.SetApproachMode(Player);
	}

	public void ShowShotResult(ShotRecord record)
	{
		shotResultUI.SetActive(true);
		shotResultUI.SendMessage("SetShotResult", record);
	}

	/**
	 * リプレー対戦結果用のUI表示
	 **/
	public void ShowReplayBattleResultUI(HoleRecord holeRecord,bool isLastHole)
	{
		HideGUI ();

		replayBattleHoleResultUI.SetActive(true);

		replayBattleHoleResultUI.GetComponent<ReplayBattleHoleResultUI> ().ShowReplayBattleResult (holeRecord, isLastHole);
	}

	public void ReplayBattleStartNextHole(){
		Controller.ReplayBattleStartNextHole ();
	}

	/// <summary>
	/// When the selected character is the one in this play record, the rank screen is shown here;
	/// for any other character the controller opens its own result dialog.
	/// </summary>
	public void ShowReplayBattleResultDialog()
	{
		int characterId = WebAPIManager.GetInstance ().UserInfo.SelectedCharacterId;
		if (characterId == Controller.CharacterHoleInfo.PlayRecordInfo.CharacterId) {
			replayBattleHoleResultUI.SetActive (false);
			ShowReplayBattleRankResult ();
		} else {
			Controller.ShowReplayBattleResultDialog ();
		}
	}

	/// <summary>
	/// Starts the result sequence: each screen touch advances one step, issue to rank to prize,
	/// because each handler removes itself and adds the next.
	/// </summary>
	public void ShowReplayBattleIssue()
	{
		replayBattleHoleResultUI.SetActive(false);
		screenTouchPanel.onFirstTouchScreen += ShowReplayBattleRankResult;

		replayBattleHoleSetInfo.SetActive (true);

		issueResultAnchor.SetActive (true);
		issueResultAnchor.SendMessage ("SetInfo");
	}

	public void ShowReplayBattleRankResult()
	{
		// Removing a handler that was never added does nothing, so this also works when called
		// straight from ShowReplayBattleResultDialog.
		screenTouchPanel.onFirstTouchScreen -= ShowReplayBattleRankResult;
		screenTouchPanel.onFirstTouchScreen += ShowReplayBattlePrize;

		issueResultAnchor.SetActive (false);
		rankResult.gameObject.SetActive(true);

		// 結果アニメーションの判定処理
		AnimationStateID stateCharaID = AvatarAnimation.GetBattleResultAnimationStateID(HoleResultInfo.Total());
		GolfCourseResultID statePerformeID = Controller.ResultEffect.ConvertStateID(stateCharaID);
		Controller.ResultEffect.RemoveEffect( statePerformeID);
	}

	public void ShowReplayBattlePrize()
	{
		// The last step removes its own handler, so further touches do nothing, and then shows the
		// prize together with the home button.
		screenTouchPanel.onFirstTouchScreen -= ShowReplayBattlePrize;

		rankResult.gameObject.SetActive(false);
		prizeResult.gameObject.SetActive(true);
		homeButton.SetActive (true);
	}

	/// <summary>
	/// Hides the HUD, shows the single play result, and sends the first screen touch to the dialog
	/// so it can advance. The handler is added on every call.
	/// </summary>
	public void ShowResultDialog()
	{
		HideGUI();
		singlePlayResultDialog.SetActive(true);
		var dialog = singlePlayResultDialog.GetComponent<SinglePlayResult>();
		AddFirstTouchScreenEventReceiver(dialog.OnTouchScreenToNext);
		singlePlayResultDialog.SendMessage("ShowResult", gameObject);
	}

	public void UpdateRemainDistance()
	{
		// Updates are skipped while the panel is inactive; ShowCupInfo activates it before calling
		// this.
		if (!remainDistanceUI.activeInHierarchy) return;
		remainDistanceUI.SendMessage("UpdateDistance", Player.GolfBall.RemainDistance);
	}

	public void UpdateCupHeight() {
		if (!remainDistanceUI.activeInHierarchy) return;
		// Sends both the ball and the cup position so the panel can show their height difference.
		remainDistanceUI.SendMessage("UpdateCupHeight", new Vector3[]{ Player.BallPosition, Player.GolfBall.CupPosition });
	}

	public void UpdateGroundTilt(Quaternion tilt)
	{
		if (!lieUI.activeInHierarchy) return;
		lieUI.SendMessage("SetGroundTilt", tilt);
	}

	public void UpdateGroundStatus()
	{
		if (!lieUI.activeInHierarchy) return;
		lieUI.SendMessage("UpdateGroundStatus", Player);
	}

	/**
	 * ホール情報を表示する
	 */
	public void ShowHoleInfo()
	{
		holeInfoUI.SetActive(true);
		holeInfoUI.SendMessage("ShowHoleInfo");
	}
	/**
	 * ホール情報をセットする
	 */
	public void SetHoleInfo(CharacterHoleInfo holeInfo)
	{
		// Only a replay battle writes the label: a CurrentHoleSetIndex of 0 with 3 holes shows
		// "1/3". A trial stage with an enemy works out 1/1 but leaves the label alone, since its
		// label is hidden.
		if (Eagle.GameMode.IsReplayBattle || (Eagle.GameMode.IsTrialStage && holeInfo.IsEnemyDataPresent())) {
			var current = Eagle.GameMode.IsReplayBattle ? holeInfo.CurrentHoleSetIndex + 1 : 1;
			var total = Eagle.GameMode.IsReplayBattle ? holeInfo.GetHoleCount() : 1;

			if(Eagle.GameMode.IsReplayBattle){
				stageInfoLabel.text = string.Format("{0}/{1}", current, total);
			}
		}

		// The nightmare counters exist only in nightmare mode and are filled from the same stage
		// hole data.
		if (Eagle.GameMode.IsNightmare) {
			nightmareStageCount.SetStageInfo (holeInfo.NightmareStageHoleData);
			nightmareStrokeCount.SetStageInfo (holeInfo.NightmareStageHoleData.master_nightmare_stage_code);
		}
	}

	/**
	 * プレイヤー名を表示する
	 */
	public void ShowPlayerName()
	{
		playerNameUI.SetActive(true);
	}

	public void ShowMemberName()
	{
		if (memberNameUI != null)
		{
			memberNameUI.SendMessage("Show");
		}
	}

	/**
	 * プレイヤー情報をセットする
	 */
	public void SetPlayerInfo(List<GolfPlayer> players, CharacterHoleInfo info)
	{
		// The player is the first entry that is not a replay and the enemy is the first replay.
		// When there is no replay player, the enemy panel is hidden and left unfilled.
		var player = players.Find(p => p.IsReplay == false);
		playerInfo.SetPlayerInfo(player, info.PlayerTotalScore);

		var enemy = players.Find(p => p.IsReplay);
		if (enemy == null)
		{
			enemyInfo.gameObject.SetActive(false);
			return;
		}
		enemyInfo.SetPlayerInfo(enemy, info.EnemyTotalScore);
	}

	public void SetSinglePlayerInfo(GolfPlayer player)
	{
		playerNameUI.GetComponent<PlayerName>().SetPlayerInfo(player);
	}

	/**
	 * プレイヤーのストローク数を表示する
	 */
	public void SetPlayerStroke(int strokeCount)
	{
		// In the two-player layouts, the current-shot icon moves to the player and away from the
		// enemy; every other mode only updates the single player name panel.
		if (Eagle.GameMode.IsReplayBattle || 
			(Eagle.GameMode.IsTrialStage && Controller.CharacterHoleInfo.IsEnemyDataPresent())) {
			playerInfo.UpdateStrokeCount(strokeCount);
			playerInfo.ShowShotCurrentIcon(true);
			enemyInfo.ShowShotCurrentIcon(false);
		} else {
			playerNameUI.GetComponent<PlayerName>().UpdateStrokeCount(strokeCount);
		}
	}

	public void SetNightmareStageTotalStrokeCount(int totalStrokeCount)
	{
		nightmareStrokeCount.SetStrokeCount (totalStrokeCount);
	}

	/**
	 * エネミーのストローク数を表示する
	 */
	public void SetEnemyStroke(int strokeCount)
	{
		// Outside the two-player layouts this does nothing, because the enemy panel only exists
		// there.
		if (Eagle.GameMode.IsReplayBattle || 
			(Eagle.GameMode.IsTrialStage && Controller.CharacterHoleInfo.IsEnemyDataPresent())) {
			enemyInfo.UpdateStrokeCount(strokeCount);
			enemyInfo.ShowShotCurrentIcon(true);
			playerInfo.ShowShotCurrentIcon(false);
		}
	}

	/// <summary>
	/// Redraws a recorded shot on the gauge: the power fill comes from the record. For a putter on
	/// the green or the fairway green, the impact pointer is placed at the power value; otherwise
	/// it uses the recorded impact.
	/// </summary>
	public void ReproduceShotGauge(ShotRecordInfo shotRecordInfo)
	{
		float power = (float)shotRecordInfo.ShotPower;
		float impact = (float)shotRecordInfo.ShotImpact;

		shotGauge.HidePowerAssistPointer();
		shotGauge.SetGaugeFillAmount(power);
		if ((shotRecordInfo.LieType == (int)GroundType.Green || 
			shotRecordInfo.LieType == (int)GroundType.FairwayGreen) &&
			shotRecordInfo.ClubType == (int)GolfClubEnum.Putter) {
			shotGauge.SetImpactPointerAtPower();
		} else {
			shotGauge.SetImpactPointer(impact);
		}
	}

	public void ShowShotRate(float rate)
	{
		shotGauge.SendMessage("ShowShotRate", rate);
	}

	/**
	 * クラブテーブル表示
	 **/
	public void ShowClubTable()
	{
		ClubSelectUI.gameObject.SetActive (false);
		CurveTypeSelectUI.gameObject.SetActive (false);
		ShowMapButton (false);
		ShowShotGauge (false);
		SkillSelectUI.gameObject.SetActive (false);
		clubTableUI.SetActive (true);
		clubTableUI.SendMessage ("ShowClubTable", Player);
	}

	/**
	 * クラブテーブルを消してGUIを初期化
	 **/
	public void CloseClubTable()
	{
		clubTableUI.SetActive (false);
		ResetGUI ();
	}

	// カーブ対策選択アイコンを変更する
	public void SetCurveTypeIcon(SHOT_CURVE_DATA curveType)
	{
		curveTypeSelector.ResetShotCurveType(curveType);
	}

	/**
	 * 変化球テーブル表示
	 **/
	public void ShowCurveTypeTable()
	{
		CurveTypeSelectUI.gameObject.SetActive (false);
		ClubSelectUI.gameObject.SetActive (false);
		SkillSelectUI.gameObject.SetActive (false);

		ShowMapButton (false);
		ShowShotGauge (false);

		curveTypeTableUI.SetActive (true);
		curveTypeTableUI.SendMessage ("ShowCurveTypeTable", Player);
	}

	/**
	 * 変化球テーブルを消してGUIを初期化
	 **/
	public void CloseCurveTypeTable()
	{
		curveTypeTableUI.SetActive (false);
		ResetGUI ();
	}

	public void SetSkillIcon(SkillInfo skillInfo)
	{
		skillSelectButton.SetSkill(skillInfo, Player);
	}

	/**
	 * Skillテーブル表示
	 **/
	public void ShowSkillTable()
	{
		ClubSelectUI.gameObject.SetActive (false);
		CurveTypeSelectUI.gameObject.SetActive (false);
		ShowMapButton (false);
		ShowShotGauge (false);
		SkillSelectUI.gameObject.SetActive (false);
		skillTableUI.SetActive (true);
		skillTableUI.SendMessage ("ShowSkillTable", player);

		TutorialManager.Instance.SendEvent("SHOW SKILL TABLE");
	}

	/**
	 * スキルテーブルを消してGUIを初期化
	 **/
	public void CloseSkillTable()
	{
		skillTableUI.SetActive (false);
		ResetGUI ();
	}

	public void ShowMapButton(bool isShow)
	{
		if (Player != null) {
			isShow = Player.GolfBall.IsOnGreen () ? false : isShow;
		}
	}

	public void ShowShotGauge(bool isShow)
	{
		// && binds tighter than ?:, so putter view is used only when the gauge is shown, a club is
		// set and that club is a putter; hiding the gauge always resets the view to Normal.
		bool isPutter = isShow && Player.CurrentClub != null ? Player.CurrentClub.IsPutter () : false;

		shotGauge.View = isPutter ? ShotGauge.ViewMode.Putter : ShotGauge.ViewMode.Normal;
		ShotGaugeUI.gameObject.SetActive (isShow);

		ShowShotButton (isShow);
	}

	/// <summary>
	/// Looks the button up by its path in the gauge prefab, so renaming those children breaks this
	/// lookup.
	/// </summary>
	public void ShowShotButton(bool isShow)
	{
		ShotGaugeUI.gameObject.transform.
			FindChild ("Shot Gauge Button Anchor/Shot Gauge Button Panel/Shot Button").gameObject.SetActive (isShow);
	}
	/**
	 * 自己ベスト判定情報をセットする
	 * 1stタップ直後の演出は別になるのでフラグ管理のみ
	 * @isScoreNewRecord 自己ベスト判定用 ホールスコア
	 * @isPPNewRecord 自己ベスト判定用 プレイポイント
	 */
	public void SetNewRecordJudgementInfo(bool isScoreNewRecord, bool isPPNewRecord)
	{
		var dialog = singlePlayResultDialog.GetComponent<SinglePlayResult>();
		dialog.SetNewRecordJudgementInfo(isScoreNewRecord, isPPNewRecord);
	}

	/**
	 *  ガチャ演出に向かう前に、ホールリザルトで加算する前のプレイポイント数値を登録する
	 *  @level ホールリザルトのレベルアップ時前後でどちらの表記にするかのフラグ管理
	 *  @experience 加算前のプレイポイント数値
	 *  @maxStorage 保有できるキャラクターの最大数
	 *  @holeRecord 演出計算用のスコア等の情報
	 *  @BeforeStrokeCount　2stで戻る際のストローク数演算用
	 */
	public void SetBeforeCharacterInfo(int level , int experience,int maxStorage,HoleRecord holeRecord,int? BeforeStrokeCount)
	{
		// Passes the values to the single play result dialog, which uses them later.
		var resultSinglePlay = singlePlayResultDialog.GetComponent<SinglePlayResult>();
		resultSinglePlay.SetBeforeCharacterInfo(level , experience,maxStorage);
		resultSinglePlay.BeforeStrokeCount = BeforeStrokeCount;
		resultSinglePlay.HoleRecord = holeRecord;
	}

	public void DisableAddressUICollisions()
	{
		ShotGaugeUI.SetEnableCollisionsInChildren(false);
		SkillSelectUI.SetEnableCollisionsInChildren(false);
		ClubSelectUI.SetEnableCollisionsInChildren(false);
		CurveTypeSelectUI.SetEnableCollisionsInChildren(false);
		CameraSliderUI.SetEnableCollisionsInChildren(false);
	}

	/// <summary>
	/// Turns collisions back on for the address panels but off for the ball spin panel, so the spin
	/// control stops taking input.
	/// </summary>
	public void EnableAfterShotUICollisions()
	{
		ShotGaugeUI.SetEnableCollisionsInChildren(true);
		SkillSelectUI.SetEnableCollisionsInChildren(true);
		ClubSelectUI.SetEnableCollisionsInChildren(true);
		CurveTypeSelectUI.SetEnableCollisionsInChildren(true);
		CameraSliderUI.SetEnableCollisionsInChildren(true);
		BallSpinUI.SetEnableCollisionsInChildren(false);
	}

	public void ShowReplayBattleMenu()
	{
		playMenuUI.OpenMenu(Controller);
	}

	public void CloseReplayBattleMenu()
	{
		playMenuUI.CloseMenu();
	}

	/// <summary>
	/// Sets the title in every mode, but the mode-specific details are filled only for single play
	/// and replay battle.
	/// </summary>
	public void ShowHoleSetStartInfo(CharacterHoleInfo holeInfo, List<GolfPlayer> playerList)
	{
		holeSetStartInfoUI.SetActive(true);
		holeSetStartInfoUI.GetComponentInChildren<HoleSetStartTitle>().SetInfo(holeInfo);

		if (Eagle.GameMode.IsSinglePlay) {
			holeSetStartInfoUI.GetComponent<SinglePlayHoleSetStartInfoUI>().SetHoleSetStartInfo(holeInfo);
		} else if (Eagle.GameMode.IsReplayBattle) {
			holeSetStartInfoUI.GetComponent<ReplayBattleHoleSetStartInfoUI>().SetHoleSetStartInfo(holeInfo, playerList);
		}
	}

	public void SetReplayBattleRewardInfo(ReplayBattleRewardInfo rewardInfo, ReplayBattleRankResult.ResultInfo rankInfo)
	{
		// Looks up the rank data for the rank reached after the battle and passes it to the prize
		// panel.
		rankResult.SetInfo(rankInfo);

		var nextRank = PlayerRankTable.GetRankData(rankInfo.afterRank);
		prizeResult.SetInfo(rewardInfo, nextRank);
	}


	/**
	 * ボールの位置を返す
	 */
	private Vector3 GetBallPosition()
	{
		float scale = UiCamera2d.transform.parent.GetComponent<UIRoot>().pixelSizeAdjustment;

		// 画面の真ん中が原点となったスクリーン座標
		Vector3 position = Camera.main.WorldToScreenPoint(Player.GolfBall.transform.position) * scale;

		float adjustX = Screen.width / 2 * scale;
		float adjustY = Screen.height / 2 * scale;

		return new Vector3(position.x - adjustX, position.y - adjustY, 0);
	}

	public void ShowChanceNotice(int score)
	{
		// Loads an effect prefab by number and adds it under the 2D UI camera.
		Action<int> createJuicyText = (effectNumber) => {
			var path = string.Format("EF_TX_005_00{0}", effectNumber);
			GameObject preset = Resources.Load(path) as GameObject;
			NGUITools.AddChild (UiCamera2d.gameObject, preset);
		};

		// Scores from -4 to 0 map to effect numbers 1 to 5; for example, -2 loads "EF_TX_005_003".
		// Any other score shows nothing.
		switch (score){
		case -4:
			createJuicyText.Invoke(1);
			break;
		case -3:
			createJuicyText.Invoke(2);
			break;
		case -2:
			createJuicyText.Invoke(3);
			break;
		case -1:
			createJuicyText.Invoke(4);
			break;
		case 0:
			createJuicyText.Invoke(5);
			break;
		}
	}

	/**
	 * チュートリアルのUI表示
	 **/
	public void SetupTrialStageObjectiveUI(CountDownTimer timer)
	{
		// Runs only in trial stages, where the objective list is loaded.
		if (!trialStageObjectiveListUI) return;

		var stage = Controller.CharacterHoleInfo.GetTrialStage();

		// PPの報酬
		if (stage.HasClearPlayPoint) {
			trialStageObjectiveListUI.AddPlayPoint(stage.clear_pp);
		}

		// 目標
		AddClearCondition(stage, stage.clear_condition_1, timer);
		AddClearCondition(stage, stage.clear_condition_2, timer);

		// ストローク数
		if (!Controller.CharacterHoleInfo.IsEnemyDataPresent()) {	// 対戦だとストローク表示できないのでスキップ
			playerNameUI.GetComponent<PlayerName>().SetTrialStageStrokeCount(stage.clear_stroke);
		}
	}

	/// <summary>
	/// Checks the condition against each known prefix in turn; a null or empty condition, or one
	/// with no known prefix, adds nothing.
	/// </summary>
	private void AddClearCondition(TRIAL_STAGE_DATA stage, string clearCondition, CountDownTimer timer)
	{
		if (string.IsNullOrEmpty(clearCondition)) return;

		if (clearCondition.StartsWith("TimeLimit@")) {
			trialStageObjectiveListUI.AddTimeLimit(timer, stage.GetClearTimeLimitSeconds());
		}

		if (clearCondition.StartsWith("HoleRing@")) {
			trialStageObjectiveListUI.AddHoleRing(Controller.HoleRingRoot);
		}

		if (clearCondition.StartsWith("ShotDistance@")) {
			trialStageObjectiveListUI.AddShotDistance(stage.GetClearShotDistanceYards());
		}

		if (clearCondition.StartsWith("NoBunker@")) {
			trialStageObjectiveListUI.AddNoBunker();
		}

		if (clearCondition.StartsWith("FairwayKeep@")) {
			trialStageObjectiveListUI.AddFairwayKeep();
		}

		if (clearCondition.StartsWith("AllNiceShot@")) {
			trialStageObjectiveListUI.AddAllNiceShot();
		}
	}

	/// <summary>
	/// Refreshes the objectives from the scorer's current hole record; does nothing outside trial
	/// stages.
	/// </summary>
	public void UpdateTrialStageObjective(bool isShotFinished)
	{
		if (!trialStageObjectiveListUI) return;
		trialStageObjectiveListUI.UpdateObjective(GolfEngine.Scorerer.GetHoleRecord(), isShotFinished);
	}

	/// <summary>
	/// Turns off the anchor before moving the play point board far away, so the anchor cannot
	/// reposition it.
	/// </summary>
	public void SetPVMode()
	{
		PVMode = true;
		ppBoard.GetComponent<UIAnchor> ().enabled = false;
		ppBoard.transform.position = new Vector3 (9999.9f,9999.9f,9999.9f);
	}

	/// <summary>
	/// Only the camera component is switched; the 3D UI camera object stays active.
	/// </summary>
	public void Hide3DCamera()
	{
		UiCamera3d.GetComponent<Camera> ().enabled = false;
	}

	public void Show3DCamera()
	{
		UiCamera3d.GetComponent<Camera> ().enabled = true;
	}
}
