/*
 * Runs one golf hole on the course scene: it builds the local player and, in replay battles or
 * trial stages with enemy data, a recorded opponent, then wires their balls, avatars and the
 * GolfEngine events back into its own handlers. Control flows as a turn loop: the intro camera and
 * wipe finish, ReadyForPlayer sets wind and MP, a live shot or a recorded one is played, OnShoot
 * and OnShotFinished update the HUD and score, and play then passes to the next player or ends the
 * hole. Shared state lives in the static GolfEngine (player, scorer, wind) and in `Player`, which
 * always points at whoever is taking the current turn. Many handlers act on `Player`, not on the
 * ball or avatar that raised the event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solleren.Eagle.Network;
using Sounds;

public class GolfCourseController : MonoBehaviour
{
	/// <summary>
	/// Delay in seconds between addressing and swinging for replayed and resumed shots, and before
	/// the camera switches mode after OnShoot.
	/// </summary>
	private static readonly float cameraSetTime = 1.0f;
	
	public List<GolfPlayer> PlayerList { get; private set; }
	public GolfPlayer Player { get; private set; }

	/// <summary>
	/// Reads `Player`, so it is only valid after Start has run SetupGolfPlayer.
	/// </summary>
	public bool IsOnGreen { get { return Player.GolfBall.IsOnGreen(); } }
	
	/// <summary>
	/// Reads the static scorer that RegisterScorerer replaces in Start, so StrokeCount reflects
	/// this hole only from Start onward.
	/// </summary>
	private Scorerer scorerer { get { return GolfEngine.Scorerer; } }
	public int StrokeCount {
		get { return scorerer.GetHoleRecord().StrokeCount; }
	}
	
	public CharacterHoleInfo CharacterHoleInfo { get; private set; }

	public CameraSelector CameraRoot { get; set; }
	public GolfCourse GolfCourse { get; set; }
	public HoleRingRoot HoleRingRoot { get; set; }
	public CupPositionMarker CupPositionMarker { get; set; }
	public GameObject HoleMiniMapPrefab { get; set; }
	public GolfCourseHUD GolfCourseHUD { get; set; }
	public OneShotEffect OneShotEffect { get; set; }
	public SkillEffect SkillEffect { get; set; }
	public GolfCourseResultEffect ResultEffect { get; set; }
	public ShotRecorder ShotRecorder { get; set; }
	public ShotRecordPlayer ShotRecordPlayer { get; set; }
	public HeightGridController HeightGrid { get; set; }
	public SoundLoader GolfCourseBGM { get; set; }
	public SoundLoader GreenChanceBGM { get; set; }
	public CountDownTimer CountDownTimer { get; private set; }

	private CourseWindEffect courseWindEffect;
	private Dictionary<GroundType, string> landingEffectNames;
	private COURSE_EFFECT_DATA courseEffectData;
	/// <summary>
	/// A single iterator instance. It cannot be restarted once it has run, so
	/// FinishResultPerformance replaces it with a fresh one after each result performance.
	/// </summary>
	private IEnumerator playResultPerformanceWork;
	/// <summary>
	/// True when the current nightmare shot is being replayed from saved resume data.
	/// PreparePlayerShot sets it, SetNextPlayer clears it, and OnShoot reads it to choose between
	/// refreshing the UI and saving the record.
	/// </summary>
	private bool isResumeShot;
	private GolfCourseGameMode golfCourseGameMode;
		
	private void Awake()
	{
		TutorialManager.Instance.SetUpTutorial(null);
		PlayerList = new List<GolfPlayer>();
		CharacterHoleInfo = Eagle.SharedObjectManager.Get<CharacterHoleInfo>();
		// Created here, before any turn, so that PlayResultPerformanceCoroutine can always stop
		// and start the same instance.
		this.playResultPerformanceWork = PlayResultPerformance();
	}

	private void Start()
	{
		// The scorer must exist before SetupGolfPlayer, because that method writes the player's
		// starting MP into the scorer's hole record.
		RegisterScorerer();
		SetupGolfPlayer();
		// プレイ中にリプレイデータ取得
		if (Eagle.GameMode.IsReplayBattle || (Eagle.GameMode.IsTrialStage && CharacterHoleInfo.IsEnemyDataPresent()))
		{
			// The local player is added first, so PlayerList holds the local player at index 0 and
			// any recorded opponent after it.
			SetupReplayGolfPlayer();
		}
		SetupHoleRingRoot();
		SetupCupPositionMarker();
		// Course effect data has to be loaded before the landing effect names and wind effect are
		// read from it just below.
		SetupCourseEffect();
		RegisterGolfEngineEvent();
		this.SkillEffect.onActivateSkillEffect += OnActivateSkillEffect;
		this.landingEffectNames = this.courseEffectData.GetLandingEffectNameDictionary();
		this.courseWindEffect = this.courseEffectData.GetCourseWindEffect();
		// Only the local player's ball is recorded.
		this.ShotRecorder.SetGolfBall(this.Player.GolfBall);
		golfCourseGameMode = GolfCourseGameMode.CreateInstance(this);
		// HUD setup, the intro camera sequence and BGM are deferred until the game mode reports
		// that the hole has started.
		golfCourseGameMode.StartHole(() =>{
			SetupGolfCourseHUD();
			SetupGolfPlayObjects();
			StartCoroutine(PlayGolfCourseBGM());
		});
	}

	private void RegisterScorerer()
	{
		GolfEngine.Scorerer = new Scorerer(CharacterHoleInfo.GetHoleData());
	}

	private void SetupGolfPlayer()
	{
		var webAPIManager = WebAPIManager.GetInstance();
		//NOTE 自分の持つパラメータをセットする
		CharacterInfo playerCharacterInfo = webAPIManager.CharacterInfo;
		CharacterEquipmentInfo playerCharacterEquipmentInfo = webAPIManager.CharacterEquipmentInfo;
		Player = CreateGolfPlayer(playerCharacterInfo, playerCharacterEquipmentInfo, true);
		GolfEngine.Player = Player;
		GolfEngine.SetEventListner(Player.GolfBall);
		// Stores the MP the local player starts the hole with.
		scorerer.GetHoleRecord().PlayerFirstMp = Player.Mp;
	}
	
	private void SetupReplayGolfPlayer()
	{
		HolePlayRecordInfo characterRecord = CharacterHoleInfo.PlayRecordInfo;
		int playerCharacterId = WebAPIManager.GetInstance().UserInfo.SelectedCharacterId;
		// In a replay battle against a record of the player's own selected character, no opponent
		// is created and the hole is played alone.
		if (Eagle.GameMode.IsReplayBattle && playerCharacterId == characterRecord.CharacterId) return;
		
		//NOTE ＣＰＵのパラメータをセットする
		ReplayData replayData = new ReplayData(characterRecord);
		CharacterInfo enemyCharacterInfo = replayData.GetCharacterInfo();
		CharacterEquipmentInfo enemyCharacterEquipmentInfo = replayData.GenerateEquipmentInfo();
		GolfPlayer golfPlayer = CreateGolfPlayer(enemyCharacterInfo, enemyCharacterEquipmentInfo);
		golfPlayer.ReplayData = replayData;
		// Mp and BeforeMp both start at the recorded value, so RecoverMpEffect sees no change
		// before the opponent's first recovery.
		golfPlayer.Mp = characterRecord.CharacterFirstMp;
		golfPlayer.BeforeMp = characterRecord.CharacterFirstMp;
	}	
	
	/// <summary>
	/// Each player gets a new ball and avatar instance. The avatar's animation events (swing
	/// impact, ball impact) are hooked up only once the avatar finishes generating, and
	/// IsPlayerPrepared polls for that state. The option to disable equipment effects is passed
	/// only for the local player.
	/// </summary>
	private GolfPlayer CreateGolfPlayer(CharacterInfo characterInfo, CharacterEquipmentInfo equipmentInfo, bool isMine = false)
	{
		var ballBehaviour = ((GameObject)MonoBehaviour.Instantiate(Resources.Load("GolfCourseObjects/GolfBall"))).GetComponent<BallBehaviour>();
		var avatarGO = (GameObject)MonoBehaviour.Instantiate(Resources.Load("AvatarModels/AvatarModel"));
		var avatarModel = avatarGO.GetComponent<AvatarModel>();
		avatarModel.Gender = (Solleren.Eagle.Network.GENDER)characterInfo.Gender;
		CameraRoot.onCameraChanged += avatarModel.OnCameraChanged;
		avatarModel.GenerateAvatar(equipmentInfo, () => {
			var animEventDelegator = avatarModel.BaseModel.GetComponent<AvatarAnimationEventDelegator>();
			animEventDelegator.onSwingImpact += OnSwingImpact;
			animEventDelegator.onImpactBall += OnImpactBall;
			avatarModel.SetVisible(false);
		}, isMine && PlayerPrefsManager.GetBool<PlayerPrefsManager.AppKey>(PlayerPrefsManager.AppKey.EquipEffectDisabled));
		var golfPlayer = new GolfPlayer(ballBehaviour, avatarGO, equipmentInfo, characterInfo);
		
		PlayerList.Add(golfPlayer);
		golfPlayer.onChangeGolfClub += OnChangeGolfClub;

		// onTouchGround has two subscribers: the camera, and OnBallTouchGround for effects and
		// sounds.
		ballBehaviour.onTouchGround += CameraRoot.OnBallTouchGround;
		ballBehaviour.onEnterHazard += CameraRoot.OnBallEnterHazard;
		ballBehaviour.onEnterWater += OnBallEnterWater;
		ballBehaviour.onEnterLeaf += OnBallEnterLeaf;
		ballBehaviour.onEnterWaterFall += OnBallEnterWaterFall;
		ballBehaviour.onEffectMizukiriSkill += OnBallEffectMizukiriSkill;
		ballBehaviour.onTouchGround += OnBallTouchGround;
		// Balls stay hidden until SetNextPlayer makes one visible.
		golfPlayer.SetGolfBallVisible(false);
		
		return golfPlayer;
	}
	
	private bool IsPlayerPrepared()
	{
		// Gate for SetAppearanceCamera. Because All returns true for an empty list, the check
		// depends on Start having already added the local player.
		return PlayerList.All(p => p.Model != null && p.Model.IsAvatarGenerated);
	}
	
	/// <summary>
	/// Reproduces a recorded shot: it places the ball at the first recorded point, restores
	/// direction, club, skill, curve and gauge, then swings after cameraSetTime. The swing's impact
	/// animation event reaches OnImpactBall, which sends replay players on to OnImpactBallReplay.
	/// </summary>
	private IEnumerator ReplayPlayerShot(ShotRecordInfo shotRecord)
	{
		// ボールポジションを設定
		Player.GolfBall.SetShotPosition(shotRecord.GetRecordShot().PointList[0].point);
		// 打った方向を設定
		Player.GolfBall.ShotAngle = (float)shotRecord.ShotDirection;
		Player.SetGolfClub((GolfClubEnum)shotRecord.ClubType, true);

		var skill = SkillInfo.Create(shotRecord) ?? SkillInfo.Empty;
		// Runs alongside this coroutine, so the skill cut-in can overlap the address wait.
		StartCoroutine(SelectUseSkillCoroutine(skill, true));
		// アニメーション
		CameraRoot.SendMessage("OnPlayerAddress");
		SHOT_CURVE_DATA curve = shotRecord.GetCurveData();
		GolfCourseHUD.SetCurveTypeIcon(curve);
		GolfEngine.SetShotParam(shotRecord.ShotPower, curve, shotRecord.ShotImpact, shotRecord.ShotImpactRate);
		Player.OnPreparePlayerShot();
		ShowReadyPlayerPlayPoint(ShotRecord.FromInfo(shotRecord));
		
		GolfCourseHUD.ShowMapButton(false);
		GolfCourseHUD.SetEnemyStroke(shotRecord.ShotNumber);
		GolfCourseHUD.ReproduceShotGauge(shotRecord);
		// Address UI input is disabled so a tap cannot interfere with the reproduced shot gauge.
		GolfCourseHUD.DisableAddressUICollisions();
		yield return new WaitForSeconds(cameraSetTime);
		ShotImpactType shotImpactType = GolfEngine.GetShotImpactType(Player, shotRecord.ShotImpact);
		CameraRoot.SendMessage("OnPlayerShot", shotImpactType);
		
		Player.OnSwing();
	}

	/// <summary>
	/// Waiting for the end of the frame lets the impact frame finish before the UI switches to the
	/// after-shot state.
	/// </summary>
	private IEnumerator OnImpactBallReplay()
	{
		yield return new WaitForEndOfFrame();
		GolfCourseHUD.EnableAfterShotUICollisions();
		GolfCourseHUD.HideGUI(true);
		GolfCourseHUD.ShowShotDistance();
		ShotRecordInfo shotRecord = Player.ReplayData.GetCurrentShotRecord();
		ShotRecord record = ShotRecord.FromInfo(shotRecord);
		// The impact type is recalculated from the current player's parameters at the recorded
		// impact point.
		record.ShotImpactType = GolfEngine.GetShotImpactType(Player, record.ShotImpactPoint);
		
		GolfCourseHUD.SetBallSpinParam(record.SpinDirection, record.SpinPower);
		// Ball flight comes from ShotRecordPlayer instead of GolfEngine.Shoot, so OnShoot is
		// called directly below, while OnShotFinished and first ground contact arrive through
		// these callbacks.
		ShotRecordPlayer.Play(Player.GolfBall, record, 
			() => OnShotFinished(record),
			OnBallFirstTouchGround
		);
		
		OnShoot(record);
	}
		
	private void RegisterGolfEngineEvent()
	{
		GolfEngine.onShoot += OnShoot;
		GolfEngine.onShotFinished += OnShotFinished;
	}
	
	private void SetupHoleRingRoot()
	{
		if(this.HoleRingRoot == null)
		{
			//MainStage以外はやらないのでNULLチェック
			return;
		}
		this.HoleRingRoot.onHitHoleRing += OnHitHoleRing;
	}

	private void SetupCupPositionMarker()
	{
		// Player is still the local player here, so the marker follows only the local ball's
		// shots.
		Player.GolfBall.onShotFinished += CupPositionMarker.OnShotFinished;
	}
	
	private void SetupCourseEffect()
	{
		var holeData = CharacterHoleInfo.GetHoleData();
		// Hard holes get HARD course effects, and every other hole gets NORMAL.
		var holeCategory = holeData.IsHard() ? HOLE_CATEGORY.HARD : HOLE_CATEGORY.NORMAL;
		this.courseEffectData = CourseEffectTable.GetData(holeData.master_course_code, holeCategory);
	}
	
	/// <summary>
	/// Both the end of the course path animation and the first screen tap can call this. The
	/// IsPlaying check keeps a second call from restarting a wipe that is already running.
	/// </summary>
	private void WaitWipeIn() 
	{
		HoleWipeUI wipeUI = this.GolfCourseHUD.WipeUI;
		if(wipeUI.IsPlaying) 
		{
			return;
		}
		wipeUI.SetCondition(this.CharacterHoleInfo);
		wipeUI.WipeIn(WaitPrepareForPlayer);
	}
	
	private void WaitPrepareForPlayer() 
	{
		// The coroutine is started by name so that it can be stopped by name, which guarantees
		// only one SetAppearanceCamera runs at a time.
		StopCoroutine("SetAppearanceCamera");
		StartCoroutine("SetAppearanceCamera");
	}
	
	private IEnumerator SetAppearanceCamera()
	{
		// Polls once per frame until every avatar has finished generating.
		while(!IsPlayerPrepared())
		{
			yield return null;
		}
		SelectHonorPlayer();
		CameraRoot.Player = Player;
		
		// A resumed nightmare hole skips the appearance animation. It restores saved progress,
		// puts the ball at the latest recorded shot position and goes straight to the first shot.
		if (Player.IsNightmarePlayer && CharacterHoleInfo.NightmareStageHoleData.IsResumeHole)
		{
			var record = scorerer.GetHoleRecord();
			NightmareResumeData.LoadHoleProgress(Player, record);
			Player.GolfBall.SetShotPosition(record.GetLatestShotRecord().ShotPosition);
			Player.IsAutoPutting = GolfEngine.NextShotIsAutoPutting(Player.GolfBall);
			OnFirstShot();
			yield break;
		}
		
		if (Eagle.GameMode.IsTrialStage)
		{
			TRIAL_STAGE_DATA stageData = CharacterHoleInfo.GetTrialStage();
			Player.GolfBall.SetShotPosition(stageData.initial_position);
		}
		
		Player.SetupAppearance();
		SetShotGuideEnable(false);
		// OnFirstShot runs when the appearance animation completes. A screen tap in Appearance
		// mode also calls it.
		CameraRoot.PlayAppearanceAnimation(OnFirstShot);
	}
	
	private void InitWind()
	{
		// Always resets to the hole's base wind, so any wind changed by a skill lasts only until
		// the next ReadyForPlayer.
		UpdateWind(CharacterHoleInfo.WindVelocity, CharacterHoleInfo.WindAngle);
	}
	
	private void UpdateWind(float velocity, float angle)
	{
		// Velocity is held in 0..100 and angle wrapped into 0..360 before reaching the engine, HUD
		// and wind effect, so relative changes like SetRelativeWindVelocity cannot push wind negative.
		velocity = Mathf.Clamp(velocity, 0.0f, 100.0f);
		angle = Mathf.Repeat(angle, 360.0f);
		GolfEngine.WindVelocity = velocity;
		// The angle rotates world forward about the Y axis. For example, 0 gives +Z and 90 gives
		// +X.
		GolfEngine.WindDirection = Quaternion.AngleAxis(angle, Vector3.up) * Vector3.forward;
		this.GolfCourseHUD.InitWindParameter(angle, velocity);
		this.courseWindEffect.UpdateWind(velocity, angle);
	}
	
	private void SetRelativeWindVelocity(float velocity)
	{
		// The change is applied to the hole's base velocity, not the current one, so repeated
		// boosts do not stack. For example, base 40 plus a parameter of 15 gives 55 each time.
		UpdateWind(CharacterHoleInfo.WindVelocity + velocity, CharacterHoleInfo.WindAngle);
	}
	
	private void RandomizeWindDirection()
	{
		var angle = UnityEngine.Random.Range(0.0f, 360.0f);
		// If the random angle lands within 30 degrees of the hole's base angle it is flipped by
		// 180, so the skill visibly changes the direction. The flipped value can exceed 360;
		// UpdateWind wraps it.
		if(Mathf.Abs(Mathf.DeltaAngle(angle, CharacterHoleInfo.WindAngle)) < 30.0f)
		{
			angle += 180.0f;
		}
		UpdateWind(CharacterHoleInfo.WindVelocity, angle);
	}	
	
	private void SetupGolfCourseHUD()
	{
		GolfCourseHUD.AddFirstTouchScreenEventReceiver(OnFirstTouchScreen);
		GolfCourseHUD.SetPlayerRotationUIEventReceiver(OnBeginPlayerRotation, HeightGrid.OnPlayerRotate, HeightGrid.OnLandingPointMove, OnEndPlayerRotation);
		GolfCourseHUD.SetCameraRoot(CameraRoot);
		GolfCourseHUD.SetHeightGridController(HeightGrid);
		GolfCourseHUD.SetHoleMiniMap(HoleMiniMapPrefab);
		GolfCourseHUD.SetHoleInfo(CharacterHoleInfo);
		// GolfEngine takes its ball spin object from the HUD.
		GolfEngine.BallSpin = GolfCourseHUD.GetBallSpin();
	}
	
	private void SetupGolfPlayObjects()
	{	
		GolfCourseHUD.ShowHoleSetStartInfo(CharacterHoleInfo, PlayerList);
		if (TutorialManager.Instance.Fsm != null)
		{
			SetFsmVariables();
		}
		TutorialManager.Instance.SendEvent("INIT", false);
		// If the course path animation is not played, the wipe is skipped and the method goes
		// straight to waiting for avatars. Otherwise WaitWipeIn runs when the animation ends.
		if (!CameraRoot.PlayCoursePathAnimation(WaitWipeIn))
		{
			WaitPrepareForPlayer();
		}
		Eagle.SceneSelector.CloseNowLoading();
	}
	
    /// <summary>
    /// Replaces the loader's OnComplete and then yields until that callback runs, so callers
    /// waiting on this coroutine resume only after it does.
    /// </summary>
    private IEnumerator PlaySound(SoundLoader sound)
    {
        bool soundLoaded = false;
        sound.OnComplete = () => {soundLoaded = true;};
        sound.Play();
        while(!soundLoaded) yield return null;
    }

	private IEnumerator PlayGolfCourseBGM()
	{
		yield return StartCoroutine(PlaySound(GolfCourseBGM));
	}

	private IEnumerator PlayGreenChanceBGM()
	{
		yield return StartCoroutine(PlaySound(GreenChanceBGM));
	}

	private IEnumerator PlayGreenBGM()
	{
		// Score if the ball were holed with the next stroke. For a replay it is ShotNumber - par +
		// 1, so shot number 2 on a par 4 gives -1. For a live player it is hole score + 1.
		int currentScore = Player.IsReplay
			? Player.ReplayData.GetCurrentShotRecord().ShotNumber - CharacterHoleInfo.GetHoleData().par + 1
			: scorerer.GetHoleScore() + 1;
		
		// The green-chance BGM plays only when that score is at or under -1 and the ball is on the
		// green.
		if (currentScore <= -1 && Player.GolfBall.IsOnGreen())
		{
			yield return StartCoroutine(PlayGreenChanceBGM());
		}
		else
		{
			yield return StartCoroutine(PlayGolfCourseBGM());
		}
	}

	private IEnumerator WaitAndPlayGolfCourseBGM(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		StartCoroutine(PlayGolfCourseBGM());
	}
	
	private void SetFsmVariables() 
	{
		HutongGames.PlayMaker.FsmVariables fsmVariables = TutorialManager.Instance.Fsm.FsmVariables;
		// Exposes this controller and the local ball to the tutorial FSM under these variable
		// names.
		fsmVariables.GetFsmObject("GolfCourseController Component").Value = this.GetComponent<GolfCourseController>();
		fsmVariables.GetFsmObject("GolfBall").Value = Player.GolfBall.gameObject;
	}
	
	/// <summary>
	/// CountDownTimer exists only in trial stages, so outside them these start and stop calls do
	/// nothing.
	/// </summary>
	private void StartCountDownTimer()
	{
		if(CountDownTimer != null)
		{
			CountDownTimer.StartTimer();
		}
	}
	
	private void StopCountDownTimer()
	{
		if(CountDownTimer != null)
		{
			CountDownTimer.StopTimer();
		}
	}
	
	private void OnFirstShot()
	{
		// Same condition as in Start: with an opponent, the HUD shows every player; without one,
		// it shows the current player alone.
		if (Eagle.GameMode.IsReplayBattle ||
		   (Eagle.GameMode.IsTrialStage && CharacterHoleInfo.IsEnemyDataPresent()))
		{
			this.GolfCourseHUD.SetPlayerInfo(this.PlayerList, this.CharacterHoleInfo);			
		}
		else
		{
			this.GolfCourseHUD.SetSinglePlayerInfo(this.Player);
		}
		
		if(Eagle.GameMode.IsTrialStage)
		{
			// タイマーのセットアップ
			GameObject timerObject = new GameObject("CountDownTimer", typeof(CountDownTimer));
			CountDownTimer = timerObject.GetComponent<CountDownTimer>();
			this.GolfCourseHUD.SetupTrialStageObjectiveUI(CountDownTimer);
		}
		
		ReadyForPlayer();
	}

	private void CreateLandingEffect(GroundType groundType)
	{
		// Each ground type has its own speed threshold from the course effect data. The current
		// player's ball speed must reach it for an effect to appear.
		float magnitude = this.courseEffectData.GetLandingEffectMagnitude(groundType);
		if (Player.GolfBall.rigidbody.velocity.magnitude < magnitude)
		{
			// 弱く着地した場合はエフェクトを発生させない
			return;
		}

		if (!this.landingEffectNames.ContainsKey(groundType))
		{
			return;
		}

		// The value is a Resources path to a prefab, which is spawned at the current player's ball
		// position. A ground type with no entry, or a path that does not load, produces nothing.
		string soundName = this.landingEffectNames[groundType];
		var soundPrefab = Resources.Load(soundName) as GameObject;
		if (soundPrefab == null)
		{
			return;
		}

		Instantiate(soundPrefab, Player.BallPosition, Quaternion.identity);
	}

	private void OnBallEnterWater()
	{
		SE.WaterHazard.Play();
		CreateLandingEffect(GroundType.Water);
	}

	private void OnBallEnterLeaf()
	{
		SE.Leaf.Play();
		CreateLandingEffect(GroundType.Leaf);
	}
	
	private void OnBallEnterWaterFall()
	{
		SE.Splash.Play();
		CreateLandingEffect(GroundType.Waterfall);
	}
	
	private void OnBallEnterWaterSphere()
	{
		SE.Splash.Play();
		CreateLandingEffect(GroundType.WaterSphere);
	}
	
	private void OnBallEffectMizukiriSkill()
	{
		// Each activation uses one skill count, and the skill visual is hidden once the count
		// reaches zero.
		Player.UseSkillCount();
		if(Player.SkillCountRemain == 0)
		{
			this.SkillEffect.HideSkillEffect();
		}
	}

	/// <summary>
	/// The landing effect and sound are produced on every contact, but first-touch handling only
	/// when the ball reports a first touch.
	/// </summary>
	private void OnBallTouchGround(BallBehaviour ball, Collision coll, bool firstTouch)
	{
		GroundType groundType = GolfCourse.GetColliderGroundType(coll.collider);
		CreateLandingEffect(groundType);

		if (firstTouch)
		{
			OnBallFirstTouchGround();
		}	
		PlayGroundTouchSound(ball);
	}
	
	/// <summary>
	/// Runs from both the ball's touch event and ShotRecordPlayer's callback for replays. The UI is
	/// hidden at the end of the frame through the coroutines started by name below.
	/// </summary>
	private void OnBallFirstTouchGround()
	{
		if(! TutorialManager.Instance.IsTutorialAchieved())
		{
			StartCoroutine("HideTutorialUI");
		}
		StartCoroutine("HideBallSpinUI");
		this.SkillEffect.SendMessage("OnBallFirstTouchGround");
		Player.GolfBall.SendMessage("OnBallFirstTouchGround");
		if(Player.GetSkillSet(SkillKind.MizukiriShot) != null)
		{
			//霧雲とスキルを一緒に使用した場合、OnBallEffectMizukiriSkillが機能しないためここで念のためスキルカウントをリセットする
			Player.SkillCountRemain = 0;
		}
	}
	
	private void PlayGroundTouchSound(BallBehaviour ball)
	{
		//水地形および落下は、GolfCourseController.OnBallXXXXで対処するのでここでは処理を実行しない
		if(GroundTypeHelper.IsWaterBunkerGround(ball.GroundType)) return;
		
		//PlayPointSlowEffectCameraの音を止める
		SE.Stop();
		
		if (ball.GroundType == GroundType.Cup)
		{
			SE.CupIn.Play();
			return;
		}
		
		// Volume scales with impact and is capped at 1. For example, an impact of 4 gives 0.6, and
		// anything from about 6.67 upward gives full volume.
		float volume = Mathf.Clamp01(ball.CollisionEnterImpact * 0.15f);
		SE.TouchGround(ball.GroundType).Play(volume);
	}
	

	private IEnumerator HideTutorialUI()
	{
		yield return new WaitForEndOfFrame ();
		TutorialManager.Instance.SendEvent("ON BALL FIRST TOUCH GROUND", false);
	}
	
	private IEnumerator HideBallSpinUI()
	{
		yield return new WaitForEndOfFrame ();
		GolfCourseHUD.SetAfterShotUIActive(false);
	}
		
	/// <summary>
	/// Puts the UI into the after-shot state for a shot resumed from saved data, mirroring
	/// OnImpactBallReplay.
	/// </summary>
	private IEnumerator UpdateUIOnResumeShot()
	{
		yield return new WaitForEndOfFrame ();
		GolfCourseHUD.EnableAfterShotUICollisions();
		GolfCourseHUD.BallSpinUI.SetEnableCollisionsInChildren(true);
		GolfCourseHUD.HideGUI(true);
		GolfCourseHUD.ShowShotDistance();
	}

	private void OnShoot(ShotRecord record)
	{
		if (Player.IsNightmarePlayer)
		{
			if (isResumeShot)
			{
				StartCoroutine(UpdateUIOnResumeShot());
			}
			else
			{
				// A new nightmare shot is saved so the hole can be resumed. A shot that is itself
				// a resume is not saved again.
				NightmareResumeData.SaveShotRecord(record);
			}
		}
		
		// Nice Shot! 表示
		if(record.ShotImpactType == ShotImpactType.NiceShot && !Player.CurrentClub.IsPutter())
		{
			GolfCourseHUD.ShowNiceShotLabel();
		}
		// The play point performance starts 2.5 seconds later unless OnShotFinished cancels it
		// first.
		Invoke("ShowPlayPoint", 2.5f);
		if (!Player.GolfBall.IsOnGreen())
		{
			GolfCourseHUD.ShowShotRate(record.ShotImpactRate);
		}
		GolfCourseHUD.ShowPlayPoint();
		GolfCourseHUD.UpdateTrialStageObjective(false);
		PlayPointDirector.instance.AddPlayPoint(record.GetPlayPoints(PlayPointType.Shot));
		SkillEffect.SendMessage("OnShoot", record);
		Player.GolfBall.SendMessage("OnShoot", record);
		// The camera mode changes after cameraSetTime. A skip tap in OnFirstTouchScreen can cancel
		// this and run it immediately.
		Invoke("ChangeCameraModeAfterShot", cameraSetTime);
	}

	private void ShowPlayPoint()
	{
		PlayPointDirector.instance.Play();
	}

	/// <summary>
	/// Subscribed to GolfEngine.onShotFinished and also passed to ShotRecordPlayer for replays. It
	/// resolves the shot: the skill is cleared, MP is restored, the timer stops, and then either
	/// the cup-in sequence or landing feedback and nightmare progress saving runs.
	/// </summary>
	private void OnShotFinished(ShotRecord record)
	{
		CancelInvoke("ShowPlayPoint");
		SkillEffect.SendMessage("OnShotFinished", record);
		Player.GolfBall.SendMessage("OnShotFinished", record);
		PlayPointDirector.instance.AddPlayPoint(record.GetPlayPoints(PlayPointType.Result));
		
		Player.ClearSkill();
		Player.RestoreMP();
		
		StopCountDownTimer();
		GolfCourseHUD.UpdateTrialStageObjective(true);
		GolfCourseHUD.BallSpinUI.SetEnableCollisionsInChildren(true);
		
		if(Player.GolfBall.IsCupIn())
		{
			PlayPointDirector.instance.IsCupIn = true;
			GolfCourseHUD.HideGUI(false);
			OneShotEffect.Ignite(EffectID.CupIn, GolfCourse.CupPosition);
			// If the green-chance BGM is playing, it is cut and course BGM resumes after 4
			// seconds.
			if (GreenChanceBGM.IsPlaying)
			{
				Sounds.BGM.Stop();
				StartCoroutine(WaitAndPlayGolfCourseBGM(4.0f));
			}
			// An under-par finish (score below 0) plays the cup-in camera animation before the
			// result performance, with the avatar hidden. Par or worse goes straight to the
			// result.
			if (Player.GetScore() < 0)
			{
				Player.SetAvatarVisible(false);
				CameraRoot.PlayCupInAnimation(PlayResultPerformanceCoroutine);
			}
			else
			{
				PlayResultPerformanceCoroutine();
			}

			if (!Player.IsOverLimitScore() && !GolfCourseHUD.PVMode)
			{
				ResultEffect.CreateScoreEffect(Player.GetScore(), Player.GetStrokeCount(), GolfCourseHUD.UiCamera3d.transform);
			}
		}
		else
		{
			GolfCourseHUD.ShowLandFormLabel(Player.GolfBall.GroundType);
			if(! GroundTypeHelper.IsOutObBoundGround(Player.GolfBall.GroundType))
			{
				// The camera is told to look at the cup unless the ball landed out of bounds.
				Camera.main.SendMessage("SetLookAtCup", true, SendMessageOptions.DontRequireReceiver);
			}
			if(HoleRingRoot && Eagle.GameMode.IsSinglePlay)
			{
				HoleRingRoot.HideByScore(scorerer.GetHoleScore());
			}
			if (Player.IsNightmarePlayer)
			{
				// Saves progress and clears the per-shot resume record, so a later resume starts
				// from this completed shot.
				NightmareResumeData.SaveHoleProgress(Player, CharacterHoleInfo.NightmareStageHoleData, scorerer.GetHoleRecord());
				NightmareResumeData.ClearShotRecord();
				UpdateNightmareStageStrokeCount(record.StrokeNumber);
			}
		}

		PlayPointDirector.instance.IsShotFinished = true;

		GolfCourseHUD.ShowShotResult(record);
		// Decided now for the next shot. It is never true for replay players.
		Player.IsAutoPutting = ! Player.IsReplay && GolfEngine.NextShotIsAutoPutting(Player.GolfBall);
	}

	private IEnumerator WaitShotRecorderStop() 
	{
		// Only replay battles wait, by polling each frame until the recorder stops. Other modes
		// finish immediately.
		if (Eagle.GameMode.IsReplayBattle)
		{
			while (ShotRecorder.IsRecording) yield return 0;
		}
	}
	
	private void SelectGolfClub(GolfClubEnum golfClub)
	{
		// Selecting the putter forces a straight curve before the club change.
		if(golfClub == GolfClubEnum.Putter) 
		{
			OnChangeShotCurveType(SHOT_CURVE_DATA.Straight);
		}
		Player.SetGolfClub(golfClub, true);
	}
	
	private void OnChangeGolfClub(GolfPlayer player)
	{
		SetShotGuideEnable(true);
		// The green is active only while a putter is held.
		GolfCourse.ActivateGreen(player.CurrentClub.IsPutter());
	}
	
	/// <summary>
	/// A tap advances whatever is on screen: course path to wipe, appearance to the first shot, or
	/// a gauge waiting for power back to cancel. Otherwise, in trial or replay battle modes, it
	/// skips a replay that can be skipped.
	/// </summary>
	private void OnFirstTouchScreen()
	{
		if (CameraRoot.Mode == CameraSelector.CameraMode.CoursePath) 
		{
			WaitWipeIn();
			return;
		} 
		else if (CameraRoot.Mode == CameraSelector.CameraMode.Appearance) 
		{
			OnFirstShot();
			return;
		}
		else if (CameraRoot.Mode == CameraSelector.CameraMode.PlayerAddress ||
		         CameraRoot.Mode == CameraSelector.CameraMode.PlayerPutting) 
		{
			if (GolfCourseHUD.ShotGaugeState == ShotGauge.GaugeState.WaitForSelectPower)
			{
				GolfCourseHUD.SendMessage("OnShotGaugeCancel");
				return;
			}
		}	
		if (Eagle.GameMode.IsTrialStage || Eagle.GameMode.IsReplayBattle)
		{
			if (Player.IsReplay && ShotRecordPlayer.IsSkippable())
			{
				ShotRecordPlayer.Skip();
				
				// The pending camera change is cancelled and run immediately, so it does not fire
				// twice.
				CancelInvoke("ChangeCameraModeAfterShot");
				ChangeCameraModeAfterShot();
				GolfCourseHUD.HideGUI(true);
			}
		}
	}
	
	private void OnShotGaugeCancel()
	{
		TutorialManager.Instance.SendEvent("ON SHOT GAUGE CANCEL", false);
		SetShotGuideEnable(true);
	}
	
	private void OnBeginPlayerRotation()
	{
		SetShotGuideEnable(false);
	}
	
	private void OnEndPlayerRotation()
	{
		SetShotGuideEnable(true);
		Player.Avatar.SendMessage("SetMotionStep");
	}
	
	public void OnChangeShotCurveType(SHOT_CURVE_DATA curveType)
	{
		Player.ShotCurveType = curveType;
		Player.UpdateEstimatedLandingPoint();
		SetShotGuideEnable(true);
	}
	
	/// <summary>
	/// A curve the player's Control does not allow is ignored. Unlike OnChangeShotCurveType, this
	/// does not update the landing estimate or the shot guide.
	/// </summary>
	public void SelectCurveType(SHOT_CURVE_DATA curveType)
	{	
		if(! curveType.IsAllowed(Player.Control)) {
			return;
		}
		Player.ShotCurveType = curveType;
		GolfCourseHUD.CloseCurveTypeTable();
	}

	public void SelectUseSkill(SkillInfo skill)
	{
		StartCoroutine(SelectUseSkillCoroutine(skill, false));
	}
	
	/// <summary>
	/// MP is spent as soon as the skill is set. If SetSkill leaves no UseSkill, the method stops
	/// after closing the skill table. Otherwise the cut-in finishes before the effect and play
	/// points appear. Scorer play points are recorded only for live players.
	/// </summary>
	private IEnumerator SelectUseSkillCoroutine(SkillInfo skill, bool replay)
	{
		Player.SetSkill(skill);
		Player.UseSkillMp();

		GolfCourseHUD.CloseSkillTable();
		
		if (Player.UseSkill == null) 
		{
			yield break;
		}
		
		yield return StartCoroutine(GolfCourseHUD.ShowCutIn(skill, replay));
		
		this.SkillEffect.ShowSkillEffect();
		if (!Player.IsReplay) 
		{
			scorerer.AddSkillPlayPoint(skill);
		}
		GolfCourseHUD.ShowPlayPoint();
		PlayPointDirector.instance.AddPlayPoint(new List<PlayPoint>{skill.GetPlayPoint()});
	}

	public void UseSkillCount()
	{
		// Does nothing without an active skill or when no uses remain.
		if (Player.UseSkill == null || Player.SkillCountRemain <= 0) return;
		
		SkillInfo.SkillSet skillSet = Player.GetSkillSet(SkillKind.WindDirectionReset);
		if (skillSet != null)
		{
			// 風向操作スキル演出
			this.SkillEffect.ShowWindDirectionResetSkillEffect();
		}
		skillSet = Player.GetSkillSet(SkillKind.PuttingLine);
		if (skillSet != null)
		{
			// ライン表示スキル演出
			GolfEngine.Instance.SetShotGuideEnable(true, this.Player);
		}
		
		Player.UseSkillCount();
	}

	private void CupIn()
	{
		// カップインしたときの処理
		Player.CheckPlayerParamConsistency();
		// The hole ends only when every ball in PlayerList is holed. Otherwise the next player is
		// chosen.
		if (IsAllPlayersHoleOut())
		{
			// 全員カップインしたらホールアウト
			scorerer.CheckShotRecordConsistency(CharacterHoleInfo.CharacterId, CharacterHoleInfo.ReplayBattleId);
			
			// ホールアウトしたタイミングでBGMもとに戻す
			StartCoroutine(PlayGolfCourseBGM());
			golfCourseGameMode.FinishHole();
		}
		else
		{
			StartCoroutine(SetupNextPlayer());
		}
	}

	private IEnumerator SetupNextPlayer()
	{
		// Waits one frame before choosing the next player.
		yield return 0;
		// An auto-putting player keeps the turn for the putt.
		if (! Player.IsAutoPutting)
		{
			//次の選手を選ぶ
			SelectNextPlayer();
		}
		ReadyForPlayer();
	}

	/// <summary>
	/// Live players get their camera follow stopped and a penalty check. A nightmare failure ends
	/// the flow here. Otherwise play proceeds to cup-in handling or the next turn.
	/// </summary>
	private void FinishedPlayPointPerform()
	{
		if (! Player.IsReplay)
		{
			CameraRoot.StopFollow();
			GolfEngine.CheckPenalty(Player.GolfBall);
		}
		
		if(ProcessNightmareStageFailed())
		{
			return;
		}
		
		if (Player.GolfBall.IsCupIn())
		{
			CupIn();
		}
		else
		{
			StartCoroutine(SetupNextPlayer());
		}		
	}
	
	/// <summary>
	/// Returns true when the nightmare stage has just failed and the failure result HUD has been
	/// shown. Callers must stop the turn flow in that case.
	/// </summary>
	private bool ProcessNightmareStageFailed()
	{
		if (! Player.IsNightmarePlayer) return false;

		if(CharacterHoleInfo.NightmareStageHoleData.IsLastHole && Player.GolfBall.IsCupIn())
		{
			//最終ホールにてカップインに成功した場合、失敗判定はせずクリア判定に進む
			return false;
		}
		
		NightmareStageResultData result = CharacterHoleInfo.NightmareStageResultData;
		// Adds this hole's strokes to the previous total. For example, 30 earlier plus 5 now sends
		// 35 to the failure check.
		int totalStrokeCount = result.TotalStrokeCount + Player.GetStrokeCount();
		result.CheckStageFailed(totalStrokeCount);
		if (result.isStageFailed)
		{
			// The event label is the stage code and hole number joined by a hyphen.
			GoogleAnalytics.Instance.TrackEvent("Nightmare", "GameOver", result.stageCode.ToString() + "-" + CharacterHoleInfo.GetHoleData().hole_num.ToString(), 0);
			CharacterHoleInfo.SetNightmareHoleResult(scorerer.GetHoleRecord());
			this.GolfCourseHUD.gameObject.SetActive(false);
			GameObject hud = Instantiate(Resources.Load("UIs/GolfCourseHUD/NightmareResultHUD")) as GameObject;
			hud.GetComponent<NightmareResultHUD>().Show();
		}
		return result.isStageFailed;
	}

	private bool IsAllPlayersHoleOut()
	{
		return PlayerList.All(p => p.GolfBall.IsCupIn());
	}
	
	/// <summary>
	/// Picks the player whose character id matches the stored honor id. If none matches, the first
	/// non-replay player is chosen and its id is stored as the honor id.
	/// </summary>
	private void SelectHonorPlayer()
	{
		int characterId = CharacterHoleInfo.HonorCharacterId;
		foreach(GolfPlayer player in this.PlayerList) 
		{
			if(player.CharacterInfo.Id == characterId) 
			{
				SetNextPlayer(player);
				return;
			}
		}
		GolfPlayer firstPlayer = this.PlayerList.Find(p => !p.IsReplay);
		CharacterHoleInfo.HonorCharacterId = firstPlayer.CharacterInfo.Id;
		SetNextPlayer(firstPlayer);
	}

	/// <summary>
	/// Starts from the current player and looks only at players who are not holed. The chosen one
	/// is the last in list order whose remaining distance is greater than the current player's. For
	/// example, with current 50 and others 80 then 60, it picks 60.
	/// </summary>
	private void SelectNextPlayer()
	{
		GolfPlayer nextPlayer = Player;
		foreach (GolfPlayer other in PlayerList)
		{
			if (other.GolfBall.IsCupIn())
			{
				// カップインしている場合はスルー
				continue;
			}
			if (other.GolfBall.RemainDistance > Player.GolfBall.RemainDistance)
			{
				// 次の箇所
				nextPlayer = other;
			}
		}
		SetNextPlayer(nextPlayer);
	}
	
	/// <summary>
	/// The previous player's avatar and club are hidden but the ball stays visible. The new player
	/// is then pushed to the camera, HUD, height grid and skill effect, which all read their own
	/// Player field.
	/// </summary>
	private void SetNextPlayer(GolfPlayer next)
	{
		if (Player != null)
		{
			Player.SetAvatarVisible(false);
			Player.SetGolfClubVisible(false);
		}
		Player = next;
		isResumeShot = false;
		Player.SetAvatarVisible(true);
		Player.SetGolfBallVisible(true);
		CameraRoot.Player = Player;
		GolfCourseHUD.Player = Player;
		HeightGrid.Player = Player;
		SkillEffect.Player = Player;
	}

	/// <summary>
	/// Starts a turn: green notice and BGM, MP recovery feedback after the first stroke, wind reset
	/// and parameter recalculation. Then a replay player plays its next recorded shot, and a live
	/// player starts the timer and prepares to address the ball.
	/// </summary>
	private void ReadyForPlayer()
	{
		if(Player.GolfBall.IsOnGreen())
		{
			// Same next-stroke score formula as PlayGreenBGM.
			int scoreOnHole = Player.IsReplay
				? Player.ReplayData.GetCurrentShotRecord().ShotNumber - CharacterHoleInfo.GetHoleData().par + 1
				: scorerer.GetHoleScore() + 1;
			GolfCourseHUD.ShowChanceNotice(scoreOnHole);
		}

		StartCoroutine(PlayGreenBGM());

		if((! Player.IsReplay && scorerer.GetHoleRecord().StrokeCount > 0)
		|| (Player.IsReplay && Player.ReplayData.GetCurrentShotRecord().ShotNumber > 0)) 
		{
			StartCoroutine("RecoverMpEffect");
		}
		
		courseWindEffect.SetPosition(Player.BallPosition);
		// 風を設定する
		InitWind();
		// Playerのパラメータ補正
		Player.RecalcParameters();
		PlayPoint.ResetPointGainRatio();
		
		if (Player.IsReplay)
		{
			// Moves to the next recorded shot. When no record is left, the turn falls through to
			// PreparePlayerShot without starting the timer.
			Player.ReplayData.SetNextShot();
			ShotRecordInfo shotRecord = Player.ReplayData.GetCurrentShotRecord();
			if (shotRecord != null)
			{
				StartCoroutine("ReplayPlayerShot", shotRecord);
				return;
			}
		}
		else
		{
			StartCountDownTimer();
		}
		
		PreparePlayerShot();
	}

	private void ShowReadyPlayerPlayPoint(ShotRecord shotRecord)
	{
		var playPoints = shotRecord.GetPlayPoints(PlayPointType.Ready);
		if (playPoints.Count > 0)
		{
			GolfCourseHUD.ShowPlayPoint();
			PlayPointDirector.instance.AddPlayPoint(playPoints);
		}
	}

	/// <summary>
	/// Skipped when the previous MP was already full or has not changed. BeforeMp is updated before
	/// the animations run, so a skip still leaves it in step with Mp. The nested animations are
	/// driven by hand inside this coroutine, so StopCoroutine by name halts them too.
	/// </summary>
	private IEnumerator RecoverMpEffect()
	{
		if(Player.BeforeMp == Player.MaxMp || Player.BeforeMp == Player.Mp)
		{
			yield break;
		}
		UIEventListener.Get(GolfCourseHUD.UiCamera2d.GetGenericEventHandler()).onClick += SkipRecoverMpEffect;
		yield return new WaitForFixedUpdate();
		int beforeMp = Player.BeforeMp;
		Player.BeforeMp = Player.Mp;
		IEnumerator golfBallAnimation = Player.GolfBall.gameObject.GetComponent<GolfBallEffect>().PlayRecoverMpEffect();
		while(golfBallAnimation.MoveNext()) yield return golfBallAnimation.Current;
		IEnumerator hudAnimation = GolfCourseHUD.MpRecoverHUDAnimation(beforeMp, Player.RestoreMp);
		while(hudAnimation.MoveNext()) yield return hudAnimation.Current;
		FinishedRecoverMpEffect();
	}
	
	private void SkipRecoverMpEffect(GameObject go)
	{
		StopCoroutine("RecoverMpEffect");
		FinishedRecoverMpEffect();
	}
	
	/// <summary>
	/// Removes the skip handler so later taps do not call SkipRecoverMpEffect.
	/// </summary>
	private void FinishedRecoverMpEffect()
	{
		UIEventListener.Get(GolfCourseHUD.UiCamera2d.GetGenericEventHandler()).onClick -= SkipRecoverMpEffect;
		GolfCourseHUD.OnChangeSkillSelect(null);
	}

	/// <summary>
	/// Sets the player up to address the ball, then creates the stroke's shot record. A nightmare
	/// failure aborts before any record is added.
	/// </summary>
	private void PreparePlayerShot()
	{
		Player.ShotCurveType = SHOT_CURVE_DATA.Straight;

		Player.AutoSelectShotStatus();
		// スイング準備
		Player.OnPreparePlayerShot();
		CameraRoot.SendMessage("OnPlayerAddress");

		if (ProcessNightmareStageFailed())
		{
			return;
		}

		ShotRecord record = scorerer.AddShotRecord();
		if (Player.IsNightmarePlayer)
		{
			// The stroke count shown excludes this stroke. For example, StrokeNumber 3 adds 2 to
			// the stage total.
			isResumeShot = NightmareResumeData.ResumeShotRecord(record);
			UpdateNightmareStageStrokeCount(record.StrokeNumber - 1);
		}
		
		scorerer.AddMpRecoverPlayPoint(Player, PlayPointType.Ready);
		GolfCourseHUD.SetPlayerStroke(record.StrokeNumber);
		GolfCourseHUD.SetSkillIcon(SkillInfo.Empty);
		GolfCourseHUD.SetCurveTypeIcon(SHOT_CURVE_DATA.Straight);	

		ShowReadyPlayerPlayPoint(record);
		TutorialManager.Instance.SendEvent("READY FOR PLAYER", false);
		SetShotGuideEnable(! Player.IsAutoPutting);
		
		//自動パター
		if (Player.IsAutoPutting)
		{
			// Started by name. The swing it triggers reaches OnImpactBall, which calls AutoPut for
			// auto-putting players.
			StartCoroutine("ExcuteAutoPutting");
			return;
		}
		
		if (isResumeShot)
		{
			StartCoroutine ("ResumePlayerShot", record.ToInfo());
		}
	}
	
	private void UpdateNightmareStageStrokeCount(int strokeCount)
	{
		int totalStrokeCount = CharacterHoleInfo.NightmareStageResultData.TotalStrokeCount + strokeCount;
		GolfCourseHUD.SetNightmareStageTotalStrokeCount(totalStrokeCount);
	}
	
	/// <summary>
	/// Repeats a saved nightmare shot. It follows ReplayPlayerShot but keeps the ball where
	/// SetAppearanceCamera put it and applies the skill as a live use.
	/// </summary>
	private IEnumerator ResumePlayerShot(ShotRecordInfo shotRecord)
	{
		// 打った方向を設定
		Player.GolfBall.ShotAngle = (float)shotRecord.ShotDirection;
		Player.SetGolfClub((GolfClubEnum)shotRecord.ClubType, true);

		var skill = SkillInfo.Create(shotRecord) ?? SkillInfo.Empty;
		StartCoroutine(SelectUseSkillCoroutine(skill, false));
	
		// アニメーション
		SHOT_CURVE_DATA curve = shotRecord.GetCurveData();
		GolfEngine.SetShotParam(shotRecord.ShotPower, curve, shotRecord.ShotImpact, shotRecord.ShotImpactRate);
		GolfCourseHUD.SetCurveTypeIcon(curve);
		GolfCourseHUD.ShowMapButton(false);
		GolfCourseHUD.ReproduceShotGauge(shotRecord);
		GolfCourseHUD.DisableAddressUICollisions();
		SetShotGuideEnable(false);
		
		yield return new WaitForSeconds(cameraSetTime);
		ShotImpactType shotImpactType = GolfEngine.GetShotImpactType(Player, shotRecord.ShotImpact);
		CameraRoot.SendMessage("OnPlayerShot", shotImpactType);
		
		Player.OnSwing();
	}
	
	private void SetShotGuideEnable(bool enable) 
	{
		// Replay players never change the guide.
		if (Player.IsReplay) return;
		
		bool isHardOrIsNightmare = GolfCourse.IsHardMode || Eagle.GameMode.IsNightmare;
		// With a putter in hard or nightmare modes, the guide is forced off whatever the caller
		// asks.
		if (Player.CurrentClub.IsPutter() && isHardOrIsNightmare)
		{
			enable = false;
		}
		GolfEngine.Instance.SetShotGuideEnable(enable, Player);
	}
	
	private void OnShotGaugeStart()
	{
		TutorialManager.Instance.SendEvent("ON SHOT GAUGE START", false);
		CameraRoot.SendMessage("OnPlayerAddress");
		SetShotGuideEnable(false);
	}

	private void OnSelectShotGaugePower()
	{
		TutorialManager.Instance.SendEvent("ON SELECT SHOT GAUGE POWER", false);
	}
	
	private void OnShotGaugeFinish(Eagle.UI.ShotStatus status)
	{
		TutorialManager.Instance.SendEvent("ON SHOT GAUGE STOP", false);
		// Power, curve and gauge position feed the shot, and the impact type from the same
		// position picks the swing camera.
		GolfEngine.SetShotParam(status.Power, Player.ShotCurveType, status.Position);
		ShotImpactType shotImpactType = GolfEngine.GetShotImpactType(Player, status.Position);
		CameraRoot.SendMessage("OnPlayerShot", shotImpactType);
		
		Player.OnSwing();
	}
	
	private void OnSwingImpact()
	{
		SE.ShotImpact(Player.CurrentClub).Play();
	}
	
	/// <summary>
	/// Called from the avatar's impact animation event. It sends the shot to replay playback,
	/// auto-putting or a normal engine shot.
	/// </summary>
	private void OnImpactBall()
	{
		Player.OnImpact();
		
		CameraRoot.SendMessage("OnImpactBall");
		if (Player.IsReplay)
		{
			StartCoroutine(OnImpactBallReplay());
		}
		else if (Player.IsAutoPutting)
		{
			GolfEngine.AutoPut(Player);
		}
		else
		{
			GolfEngine.Shoot(Player);
		}
	}
	
	private void ChangeCameraModeAfterShot()
	{
		// On the green the camera moves to the cup-to-ball view. A ball that is neither on the
		// green nor holed is chased, with the after-shot UI visible only until the ball touches
		// the ground. A holed ball leaves the mode unchanged.
		if (Player.GolfBall.IsOnGreen())
		{
			// グリーンまで打ったらカメラを手前にする
			CameraRoot.Mode = CameraSelector.CameraMode.CupToBall;
			GolfCourseHUD.SetAfterShotUIActive(false);
		}
		else if (! Player.GolfBall.IsCupIn())
		{
			// ボールを追跡する
			CameraRoot.Mode = CameraSelector.CameraMode.BallChase;
			GolfCourseHUD.SetAfterShotUIActive(!Player.GolfBall.IsOnGreen() && !Player.GolfBall.IsTouchGround);
		}
	}
	
	//自動パター処理
	private IEnumerator ExcuteAutoPutting()
	{
		// Auto-putting takes no gauge input: the GUI hides, a label shows, and after one second
		// the swing plays with the NiceShot camera.
		GolfCourseHUD.HideGUI(false);
		GolfCourseHUD.ShowAutoPutLabel();
		
		yield return new WaitForSeconds(1.0f);
		CameraRoot.SendMessage("OnPlayerShot", ShotImpactType.NiceShot);
		
		Player.OnSwing();
	}
	
	private void OnHitHoleRing(HoleRing holeRing)
	{
		HoleRing.AddEffect(CameraRoot.ActiveCamera);
	}

	public void ReplayBattleStartNextHole()
	{
		CharacterHoleInfo.StartReplayBattle();
		// Updates the honor character id from this hole's score before the next hole.
		CharacterHoleInfo.UpdateHonorCharacterId(PlayerList, scorerer.GetHoleScore());
	}

	public void ShowReplayBattleResultDialog()
	{
		golfCourseGameMode.PlayReplayBattleResultPerformance(GolfCourseHUD.UiCamera3d.transform);
		GolfCourseHUD.ShowReplayBattleIssue();
	}
	
	private void PlayResultPerformanceCoroutine()
	{
		PlayPointDirector.instance.Play();
		// Stopping first keeps the same enumerator from running twice at once.
		StopCoroutine(this.playResultPerformanceWork);
		StartCoroutine(this.playResultPerformanceWork);
	}
	
	private IEnumerator PlayResultPerformance()
	{
		yield return 0;
		// Waits one frame, then places the avatar at the course's result transform before the
		// result camera animation.
		Player.Model.BaseModel.transform.position = GolfCourse.resultDirect.position;
		Player.Model.BaseModel.transform.rotation = GolfCourse.resultDirect.rotation;
		CameraRoot.PlayResultAnimation(Player.GetScore(), GolfCourse.resultDirect, FinishResultPerformance, Player.PlayResultPlayerAnimation);
	}
	
	private void FinishResultPerformance()
	{
		// A fresh iterator is needed because the previous one has run to completion.
		this.playResultPerformanceWork = PlayResultPerformance();
		if (! Player.IsOverLimitScore())
		{
			ResultEffect.RemoveScoreEffect(Player.GetScore(), Player.GetStrokeCount());
		}
		StartCoroutine(WaitShotRecorderStop());
	}
	
	//参考)「Assets/Scripts/Skill/SkillInfo.cs」
	private void OnActivateSkillEffect(SkillEffectID skillEffectId)
	{
		// Wind skills change only the current shot's wind. ReadyForPlayer resets it to the hole's
		// base wind on the next turn.
		switch(skillEffectId) 
		{
			case SkillEffectID.WindStop:
				//マジックストップ
				UpdateWind(0, 0);//強制的に無風に変更する
				break;
			case SkillEffectID.WindPowerUp:
				//マジックブースト
				SetRelativeWindVelocity(Player.GetSkillSet(SkillKind.WindPowerUp).parameter1);
				break;
			case SkillEffectID.WindPowerDown:
				//マジックカット
				SetRelativeWindVelocity(-Player.GetSkillSet(SkillKind.WindPowerDown).parameter1);
				break;
			case SkillEffectID.WindDirectionReset:
				//マジック変更
				RandomizeWindDirection();
				break;
		}
	}
}
