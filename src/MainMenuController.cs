/*
 * Builds the main menu: Awake instantiates the HUD and the avatar carousel, and Start runs a chain
 * of server calls and dialogs in which each callback starts the next step. The unlocked hole list
 * loads first; then come presents, avatars and tutorial setup. Once the GuideToTheHole3 step is
 * achieved, join requests and the notice follow, then the login bonus, the login message, retiring
 * unfinished replay battles, the Smartict notice, app rewards, and finally the team-transfer
 * announcement or the challenger encounter. Each web request's OnComplete acts only on a completed
 * task, and StartTask is given a callback that repeats the same request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Eagle;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using CharacterInfo = Solleren.Eagle.Network.CharacterInfo;

public class MainMenuController : MonoBehaviour {
	/// <summary>
	/// ShowAnnounceTeamTransfer registers this key, and ShouldShowAnnounceTeamTransfer returns
	/// false while it is present, so the announcement plays only once.
	/// </summary>
	public const string AlreadyShowAnnounceTeamTransferNPC = "ALREADY_SHOW_ANNOUNCE_TEAM_TRANSFER_NPC";

	/// <summary>
	/// Seconds that ShowGuildMembersAvatar waits before adding each guild member's avatar.
	/// </summary>
	private static readonly float addAvatarWait = 3.0f;

	/// <summary>
	/// CheckShowNotice subtracts this from both times, which moves the notice's day boundary from
	/// midnight to 19:00.
	/// </summary>
	private static readonly TimeSpan checkTimeOffset = new TimeSpan (19, 0, 0); // 日が変わる一の時刻オフセット

	[SerializeField] GameObject mainMenuHudPrefab;
	[SerializeField] GameObject mainMenuAvatarPrefab;

	MainMenuHUD mainMenuHud;
	MainMenuAvatarList mainMenuAvatarList;

	/// <summary>
	/// These objects are instantiated here so that Start and every later callback can use them; the
	/// join label reads 0 until UpdateJoinPersonCount reports a count.
	/// </summary>
	void Awake()
	{
		ChallengerEncount.Instance.CheckTimeOut();
		
		mainMenuHud = (Instantiate (mainMenuHudPrefab) as GameObject).GetComponent<MainMenuHUD> ();
		mainMenuHud.UpdateJoinPersonsLabel (0);
		mainMenuAvatarList = (Instantiate (mainMenuAvatarPrefab) as GameObject).GetComponent<MainMenuAvatarList> ();
		mainMenuAvatarList.onRotationStart += OnAvatarListRotationStart;
		mainMenuAvatarList.onRotationFinished += OnAvatarListRotationFinished;
	}

	void Start()
	{
		CheckUnlockedHoles (() => {
			UpdatePresentCount ();
			ShowMainMenuAvatar ();
			TutorialManager.Instance.SetUpTutorial(() => {
		        if(TutorialManager.Instance.Fsm != null) {
		            mainMenuHud.SetFsmVariables ();
				}
				// TutorialManager.InstanceからMainMenuControllerに通知を飛ばす。
				// メインメニューチュートリアルによって処理は変わってくる
				TutorialManager.Instance.AttachCover (mainMenuHud.ui2dCamera.transform);
				TutorialManager.Instance.SendEvent ("MAIN MENU TUTORIAL START", false);

				// 勧誘UI表示
				if (TutorialManager.Instance.IsTutorialAchieved (TutorialStepID.GuideToTheHole3)) {
					UpdateJoinPersonCount ();
					CheckShowNotice ();
				}
				SceneSelector.CloseNowLoading();

			});
			CheckLeaderBoardAndAchievements ();
		});
	}

	/// <summary>
	/// Removes handlers that ShowEncountDialog and ConfirmAppReward may have added; removing a
	/// handler that was never added does nothing.
	/// </summary>
	void OnDestroy()
	{
		ChallengerEncount.Instance.onReserve -= ShowEncountButton;
		AppRewardManager.onApplyReward -= UpdatePresentCount;
	}

	void CheckLeaderBoardAndAchievements ()
	{
		if (GooglePlayGameServices.Instance == null || GooglePlayGameServices.Instance.LeaderBoardUpdated) {
			return;
		}
		GooglePlayGameServices.UpdateAll ();
	}

	private void CheckUnlockedHoles(Action next) {
		WebAPIManager mgr = WebAPIManager.GetInstance ();
		if (!mgr.IsLoggedIn ()) {
			Debug.Log ("[MAIN] User is not logged in, all holes will be unlocked");
			return;
		}

		WebAPI webapi = mgr.WebAPI;
		int characterId = mgr.UserInfo.SelectedCharacterId;
		// next runs only when the task completed, and only after the result is registered under
		// Hole.sharedKeyUnlockHoleList, so later readers can find it.
		Task task = webapi.Interface.UnlockedHoleListAsync (characterId).OnComplete ((t) => {
			if (t.IsCompleted) {
				SharedObjectManager.Register(Hole.sharedKeyUnlockHoleList, t.Result.UnlockedHoles);
				next();
			}
		});
		webapi.StartTask (task, () => { CheckUnlockedHoles(next); }, true);
	}
	
	private void CheckUnfinishedReplayBattle ()
	{
		WebAPIManager webapiManager = WebAPIManager.GetInstance ();
		WebAPI webAPI = webapiManager.WebAPI;
		int characterId = webapiManager.UserInfo.SelectedCharacterId;

		Task task = webAPI.Interface.RetireAllUnfinishedReplayBattleAsync (characterId).OnComplete ((t) => {
			if (t.IsCompleted) {
				// The previous info is kept before the cache is replaced, because the retire
				// dialog shows both the before and the after state.
				CharacterInfo originalCharacterInfo = webapiManager.CharacterInfo;
				webapiManager.CharacterInfo = t.Result.CharacterInfo;
				webapiManager.CharacterInfo.SaveLastRankPoints ();
				if (t.Result.CharacterInfo.ResetRankFlag) {
					Scenario.Play ("ResetRankAnnouncement", ShowSmartict);
				} else {
					Action onCloseAction = () => {
						TrialStageScenario.MainMenuEvent (ShowSmartict);
					};
					mainMenuHud.OpenRetireReplayBattle (originalCharacterInfo, t.Result.CharacterInfo, onCloseAction);
				}
			}
		});
		webAPI.StartTask (task, CheckUnfinishedReplayBattle);
	}

	private void CheckShowNotice () {

		// The login bonus follows the notice only when no tutorial FSM exists; otherwise the chain
		// stops after the notice.
		Action onNoticeClose = TutorialManager.Instance.Fsm == null ? (Action)ShowLoginBonus : null;

		object loginNotice = SharedObjectManager.Get ("LOGIN_NOTICE");
		// The first check after this key is registered always shows the notice; later checks
		// compare against the stored time.
		if (loginNotice == null) {
			SharedObjectManager.Register ("LOGIN_NOTICE", 1);
			ShowNotice (onNoticeClose);
			return;
		}
		
		DateTime time = PlayerPrefsManager.GetDateTime<PlayerPrefsManager.CharacterKey> (PlayerPrefsManager.CharacterKey.NoticeShowLastTime);
		
		// 最終表示日未取得なら、次の日付判定をスキップして表示
		if (time.CompareTo (new DateTime ()) == 0) {
			ShowNotice (onNoticeClose);
			return;
		}

		// 日付が異なる場合表示
		TimeSpan spanDate = (DateTime.Now - checkTimeOffset).Date - (time - checkTimeOffset).Date;
		if (spanDate.Days > 0) {
			ShowNotice (onNoticeClose);
		} else {
			if (onNoticeClose != null) {
				onNoticeClose ();	
			}
		}
	}

	private void ShowNotice(Action onNoticeClose) {
		//現在日時を保存
		PlayerPrefsManager.SetDateTime<PlayerPrefsManager.CharacterKey> (PlayerPrefsManager.CharacterKey.NoticeShowLastTime, DateTime.Now);
		
		// メインメニューHUDおNoticeを表示させる処理
		mainMenuHud.OpenNotice (onNoticeClose);
	}

	private void ShowSmartict()
	{
		if (ShouldShowSmartict ()) {
			SmartictDialog.ShowDialog(ConfirmAppReward, false);
		} else {
			ConfirmAppReward();
		}
	}

	/// <summary>
	/// The flag's Extra holds an integer version, and the stored version is raised to it before
	/// returning true. For example, stored 2 and Extra "3" give true once and false on every later
	/// call until Extra rises, so calling this method uses up the notice.
	/// </summary>
	private bool ShouldShowSmartict()
	{
		FeatureFlagInfo flag = EnabledFeatures.Instance.GetFlagInfo("SmartictAdminNotice");

		// 値がない場合は表示しない
		if (flag == null || String.IsNullOrEmpty(flag.Extra)) {
			return false;
		}

		int remoteVersion = int.Parse(flag.Extra);

		if (PlayerPrefsManager.GetInt<PlayerPrefsManager.UserKey> (PlayerPrefsManager.UserKey.SmartictAdminNotice) < remoteVersion) {
			PlayerPrefsManager.SetInt<PlayerPrefsManager.UserKey> (PlayerPrefsManager.UserKey.SmartictAdminNotice, remoteVersion);
			return true;
		} else {
			return false;
		}
	}

	private void CheckChallengerEncount()
	{
		ChallengerEncount.Instance.CheckEncount(ChallengerEncount.EncountCheckType.Home, ShowEncountDialog);
		mainMenuHud.ShowEncountButton (ChallengerEncount.Instance.IsReserve ());
	}

	void ShowEncountDialog() {
		// A destroyed HUD compares equal to null under Unity's operator, so a callback that
		// arrives after the menu is gone does nothing; an existing reservation also skips the
		// dialog.
		if (mainMenuHud == null || ChallengerEncount.Instance.IsReserve ()) {
			return;
		}
		ChallengerEncount.Instance.ShowEncountDialog ();
		ChallengerEncount.Instance.onReserve += ShowEncountButton;
	}

	void ShowEncountButton() {
		if (mainMenuHud == null) {
			return;
		}
		mainMenuHud.ShowEncountButton (true);
	}

	void ShowLoginBonus()
	{
		// Runs after the login bonus: it opens the mini chat window and then the login message,
		// whose callback continues with CheckUnfinishedReplayBattle.
		Action loginMessageNext = () => {
			var chat = UnityEngine.Object.FindObjectOfType<GuildChatUI> ();
			chat.ShowMiniChatMessageWindow ();
			LoginMessage.Show (CheckUnfinishedReplayBattle);
		};
		LoginBonus.ShowLoginBonus (loginMessageNext);
	}

	void ShowAnnounceTeamTransfer()
	{
		SharedObjectManager.Register (AlreadyShowAnnounceTeamTransferNPC, true);
		Scenario.Play("AnnounceTeamTransfer", null);
	}

	bool ShouldShowAnnounceTeamTransfer()
	{
		return WebAPIManager.GetInstance().CharacterInfo.BelongToGraveGuild &&
			SharedObjectManager.Get(AlreadyShowAnnounceTeamTransferNPC) == null;
	}

	void ConfirmAppReward()
	{
		if (mainMenuHud == null) {
			return;
		}
		// When Confirm returns true, the present count is refreshed on onApplyReward, and the
		// chain ends here without the team-transfer or encounter step.
		if (AppRewardManager.Confirm ()) {
			AppRewardManager.onApplyReward += UpdatePresentCount;
			return;
		}
		if (ShouldShowAnnounceTeamTransfer ()) {
			ShowAnnounceTeamTransfer ();
		} else {
			CheckChallengerEncount ();
		}
	}

	void UpdatePresentCount() {
		// The count shows 0 while the request runs; AllPresentCount is then stored in the cached
		// CharacterInfo and shown.
		mainMenuHud.UpdatePresentBoxInfo(0);

		WebAPIManager mgr = WebAPIManager.GetInstance();
		WebAPI webapi = mgr.WebAPI;
		int characterId = mgr.UserInfo.SelectedCharacterId;
		Task task = webapi.Interface.ListPresentItemsAsync(characterId, 1).OnComplete((t) => {
			if( t.IsCompleted ) {
				mgr.CharacterInfo.PresentItemCount = t.Result.AllPresentCount;

				mainMenuHud.UpdatePresentBoxInfo(WebAPIManager.GetInstance().CharacterInfo.PresentItemCount);
			}
		});		
		webapi.StartTask(task, () => { UpdatePresentCount(); });
	}

	void UpdateJoinPersonCount() {
		WebAPIManager mgr = WebAPIManager.GetInstance ();
		CharacterInfo cInfo = mgr.CharacterInfo;
		
		if (!cInfo.IsGuildAdmin ()) {
			return;
		}
		
		WebAPI webAPI = mgr.WebAPI;
		Task task = webAPI.Interface.ListGuildRequestsAsync (
			cInfo.GuildId.Value,
			cInfo.Id).OnComplete((Task<ListGuildRequestsResponse> t) => {
				if (t.IsCompleted && t.Result.ApplyList != null) {
					mainMenuHud.UpdateJoinPersonsLabel (t.Result.ApplyList.Count);
				}
			});
		webAPI.StartTask (task, UpdateJoinPersonCount);
	}

	// A retry asks for the members again; the player's own avatar is there already.
	void ShowMainMenuAvatar(bool retry = false) {
		WebAPIManager mgr = WebAPIManager.GetInstance ();
		if (!retry) {
			AddAvatarToList (mgr.CharacterInfo, mgr.CharacterEquipmentInfo); // 自分のアバターを表示
		}

		int? guildId = mgr.CharacterInfo.GuildId;
		if (guildId == null) {
			return;
		}
		
		// ギルドメンバーのアバターを表示
		WebAPI webapi = mgr.WebAPI;
		// The GameObject is captured so that the callback can tell, through Unity's null check,
		// whether the menu was destroyed before the response arrived.
		GameObject go = this.gameObject;
		Task task = webapi.Interface.ListGuildMembersAsync (guildId.Value).OnComplete ((Task<ListGuildMembersResponse> t) => {
			if (t.IsCompleted && go != null) {
				StartCoroutine (ShowGuildMembersAvatar (t.Result.GuildMembers));
			}
		});
		webapi.StartTask (task, () => { ShowMainMenuAvatar(true); }, false);
	}

	private void AddAvatarToList(CharacterInfo character, CharacterEquipmentInfo equipment) {
		MainMenuAvatar newAvatar = mainMenuAvatarList.AddAvatar (character, equipment);
		if (newAvatar == null) {
			return;
		}
		mainMenuHud.Balloons.AddBalloon (newAvatar.gameObject, mainMenuHud.ui2dCamera.GetComponent<Camera>(), mainMenuAvatarList.UsingCamera, character, equipment);
		newAvatar.onClickAvatar += OnClickAvatar;
	}

	IEnumerator ShowGuildMembersAvatar(List<CharacterInfo> members) {
		int playerCharacterId = WebAPIManager.GetInstance ().CharacterInfo.Id;
		
		// 獲得済みランキングポイントが高い順にソート
		members.Sort (
			delegate(CharacterInfo x, CharacterInfo y) {
				// This gives descending order: if x has 100 points and y has 250, the result 150
				// is positive, so y sorts before x. The list passed in is sorted in place.
				return y.GetTotalRankPoints () - x.GetTotalRankPoints ();
			}
			);
		
		foreach (var character in members) {
			// 自分のアバターは最初に表示されているので追加しない
			if (mainMenuAvatarList.IsFull) {
				break;
			}
			if (character.Id == playerCharacterId) {
				continue;
			}

			yield return new WaitForSeconds (addAvatarWait);
			
			MainMenuAvatar addAvatar = null;
			// The request callback sets addAvatar, and the loop polls every frame until it is set
			// and its model is generated.
			AddMemberAvatar (character, (avatar) => { addAvatar = avatar; });
			while (addAvatar == null || !addAvatar.Model.IsAvatarGenerated) {
				yield return null; // アバターのモデルが生成完了するまで待つ
			}
		}
		// アバター複数体表示中は自転したり、アバターをタッチして簡易プロフ表示したりできるようにする
		UpdateAvatarRotateEnable ();
	}

	/// <summary>
	/// Fetches the member's equipment, then adds the avatar, its click handler and its balloon. The
	/// HUD and the list are checked first because the response can arrive after they are destroyed.
	/// </summary>
	private void AddMemberAvatar(CharacterInfo character, Action<MainMenuAvatar> onComplete) {
		WebAPI webapi = WebAPIManager.GetInstance ().WebAPI;
		Task task = webapi.Interface.ListCharacterEquipmentAsync (character.Id).OnComplete ((t) => {
			if (t.IsCompleted && mainMenuHud != null && mainMenuAvatarList != null) {
				MainMenuAvatar newAvatar = mainMenuAvatarList.AddAvatar (character, t.Result.CharacterEquipmentInfo);
				if (newAvatar != null) {
					newAvatar.onClickAvatar += OnClickAvatar;
					mainMenuHud.Balloons.AddBalloon (newAvatar.gameObject, mainMenuHud.ui2dCamera.GetComponent<Camera>(), mainMenuAvatarList.UsingCamera, character, t.Result.CharacterEquipmentInfo);
				}
				if (onComplete != null) {
					onComplete (newAvatar);
				}
			}
		});
		webapi.StartTask (task, () => { AddMemberAvatar(character, onComplete); }, false);
	}

	private void UpdateAvatarRotateEnable() {
		// Rotation and the arrows need at least two avatars; the player alone gives false.
		bool enable = mainMenuAvatarList.AvatarCount > 1;
		mainMenuAvatarList.IsRotateEnable = enable;
		mainMenuHud.ShowAvatarRotationArrow (enable);
	}

	// アバターをクリックしたら簡易プロフィール表示
	private void OnClickAvatar (MainMenuAvatar avatar) {
		// Clicks are ignored during rotation; the mini profile is toggled for FirstAvatar.
		if (mainMenuAvatarList.IsRotating) {
			return;
		}
		mainMenuHud.ToggleMiniProfileWindow (mainMenuAvatarList.FirstAvatar);
	}

	// アバター回転開始時はバルーンを隠す
	void OnAvatarListRotationStart()
	{
		mainMenuHud.Balloons.Hide ();
	}
	
	// アバター回転終了したらバルーンを表示して、簡易プロフィールを固定アバターの情報に更新する
	void OnAvatarListRotationFinished()
	{
		mainMenuHud.Balloons.Show ();
		mainMenuHud.UpdateMiniProfileInfo (mainMenuAvatarList.FirstAvatar);
	}
}
