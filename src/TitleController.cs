/*
 * Drives the title screen: Awake sets up shared services and logs in at once with a device-based
 * id, and the start tap checks terms and server version before sending the player to the scene
 * that fits their progress. Login is a chain: a version check sets the API and asset URLs, then
 * version loading and the login request run, then text, master data, player params and shot
 * distance load in nested callbacks, then session setup and a features fetch start analytics and
 * ad services. Each web task goes to webAPI.StartTask with a callback that re-enters the same
 * method from its start. Login ids are stored in player prefs, and the ExistUser flag set while
 * reading them decides whether the transfer manual appears.
 */
using UnityEngine;
using UnityConstants;

using Eagle;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;

public class TitleController : MonoBehaviour
{
	#region SerializeField
	[SerializeField] private UIInput userNameInput;
	[SerializeField] private UILabel loginStatusLabel;
	[SerializeField] private UIPanel loginPanel;
	[SerializeField] private UILabel versionLabel;
	/// <summary>
	/// Activated by SetUpWebAPI once login has finished.
	/// </summary>
	[SerializeField] private GameObject StartOKSprite;
	[SerializeField] private Camera uiCamera;
	/// <summary>
	/// Instantiated under uiCamera by CheckTermsOfService to show the agreement page.
	/// </summary>
	[SerializeField] private GameObject noticeWebPanelPrefab;
	/// <summary>
	/// Activated by EnableGooglePlayGameServiceButton when the service reports a login.
	/// </summary>
	[SerializeField] private GameObject googlePlayGameServiceAchievementsButton;
	[SerializeField] private GameObject smartictManualPrefab;
	#endregion // SerializeField

	/// <summary>
	/// Cache limit handed to AssetLoader in Awake, before the login chain starts loading anything.
	/// </summary>
	private const int maxCacheMegaBytes = 500;
	private WebAPIManager webAPIManager;
	private WebAPI webAPI;
	/// <summary>
	/// Set by LogIn when the version check leaves the update dialog open; once true, OnGameStart
	/// only reopens that dialog and goes no further, and nothing here sets it back.
	/// </summary>
	private bool needUpdate;

	#region Awake/Start
	void Awake()
	{
		SuspendObserver.Initialize();
		ErrorReporter.Instance();
		GuildInfo.ResetCache();

		AssetLoader.SetMaxCacheSize(maxCacheMegaBytes);

		// The field is reused by every later method except SetUpWebAPI, which fetches the manager
		// again into locals of the same names.
		webAPIManager = WebAPIManager.GetInstance();
		webAPI = webAPIManager.WebAPI;
		webAPI.OnErrorHandlerFinished += HandleLoginError;  // Add a re-login handler.

		LoginMessage.Done = false;

		// Add a backButton listener.
		AndroidBackListener.Create();

		// Create PurchaseManager
		PurchaseManager.Create();

		// Login starts in Awake, before Start, so the version check is already running while the
		// banner and jingle start.
		AutoLogin();
	}

	private void Start()
	{
		NoahHandler.Instance.ShowBanner();
		GrowthPushManager.Initialize();

		Sounds.Jingle.Title.Play();
	}

	private void OnDestroy()
	{
		// webAPI belongs to the manager from WebAPIManager.GetInstance, so without this the
		// handler would still be attached after this controller is gone.
		webAPI.OnErrorHandlerFinished -= HandleLoginError;

		// The service is only created when GooglePlayGameServices.IsEnabled, hence the null check.
		if (GooglePlayGameServices.Instance != null)
		{
			GooglePlayGameServices.Instance.onLoggedin -= EnableGooglePlayGameServiceButton;
		}
	}

	/// <summary>
	/// Compiled in only when EAGLE_DEBUG is defined; it finds the WebAPIManager clone and the 2D UI
	/// root camera by name, so both must exist in the scene.
	/// </summary>
	[System.Diagnostics.Conditional("EAGLE_DEBUG")]
	private void LoadDebugUi()
	{
		var panel = Instantiate(Resources.Load("UIs/Shareds/Debug/Anchor - Debug")) as GameObject;
		var managerObject = GameObject.Find("WebAPIManager(Clone)");
		panel.GetComponentInChildren<DebugAPISelector>().manager = managerObject.GetComponent<WebAPIManager>();
		panel.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;
		panel.transform.localScale = Vector3.one;
	}
	#endregion // Awake/Start

	#region Game Start
	/// <summary>
	/// Handles the start tap and is also re-entered from the terms approval callback and from the
	/// rerun callbacks of its tasks. With needUpdate set only the update dialog opens; otherwise
	/// the terms check may open the agreement page and stop here, and only after it passes does
	/// TapGameStart run, whose success leads to GameStart.
	/// </summary>
	private void OnGameStart()
	{
		GoogleAdWords.RemarketingTapToStart();
		
		NoahHandler.Instance.CloseBanner();
		if (needUpdate)
		{
			UpdateDialog.Open();
		}
		else
		{
			// UserInfo is set by SetUpWebAPI at the end of login, so a tap before login finishes
			// does nothing.
			if (webAPIManager.UserInfo == null) return;
			// 利用規約を読んでいない場合はゲーム開始に進めない
			if (!CheckTermsOfService()) return;

			// Tap Game Startを叩き、'/resourse_version'と'api_version'の整合を確認
			var task = webAPI.Interface.TapGameStartAsync()
				.OnComplete(t =>
				{
					if (t.IsCompleted)
					{
						GameStart();
					}
				});

			// The callback reruns the whole of OnGameStart, terms check included, not just
			// TapGameStart.
			webAPI.StartTask(task, () => { OnGameStart(); }, true);
		}
	}

	/// <summary>
	/// Runs a second version check and, if it succeeds, routes the player to the transfer manual,
	/// character creation, the tutorial, a nightmare resume or the main menu.
	/// </summary>
	private void GameStart()
	{
		var task = webAPI.Interface.CheckVersionAsync(1, VersionLabel.clientVersion)
			.OnComplete(version =>
			{
				if (version.IsCompleted)
				{
					// If the version check opened the update dialog, routing stops and the dialog
					// stays up.
					if (UpdateDialog.IsOpened()) return;

					// ExistUser was set false by GetLoginId when no login id had been stored, so a
					// fresh install reaches the transfer manual here.
					if (NeedOpenTransferDialog())
					{
						//引越し案内ダイアログ
						SmartictManualController.Show();
					}
					else
					{ // キャラをまだ作っていない場合はキャラ作成画面へ
						// The order matters: no character goes to creation, then unfinished
						// tutorial (a step before Review), then a pending nightmare resume, else main
						// menu.
						if (webAPIManager.CharacterInfo == null)
						{
							SceneSelector.LoadCharacterSelect();
						}
						else if (webAPIManager.UserInfo.TutorialStep < (int)TutorialStepID.Review)
						{
							TutorialManager.Instance.ReturnTutorialStep();
						}
						else if (NightmareResumeData.ExistsResumeData())
						{
							// リジュームデータがあったらそっちをロードする
							ResumeNightmareStage();
						}
						else
						{
							SceneSelector.LoadMainMenu();
						}
					}
				}
			});

		webAPI.StartTask(task, () => { OnGameStart(); }, true);
	}

	/// <summary>
	/// The resume data is cleared only inside the give-up callback, so until that runs
	/// ExistsResumeData stays true and a later start tap comes back here.
	/// </summary>
	private void ResumeNightmareStage()
	{
		if (NightmareEventTable.CurrentEvent == null)
		{
			// リジューム対象のイベントが終了している場合
			// ギブアップを流して強制的にクエストを抜ける
			NightmareStageTable.GiveupNightmareStage(() =>
			{
				NightmareResumeData.ClearAll();
				SceneSelector.LoadMainMenu();
			});
		}
		else
		{
			SceneSelector.LoadNightmareBreak();
		}
	}

	/// <summary>
	/// Returns true only when an agreement flag is stored and its stored version equals the Extra
	/// of the TermsOfServiceAgreement feature flag; for example stored version 2 against Extra 3
	/// opens the page. Approving stores flag 1 with the newest version and calls OnGameStart again,
	/// which then passes this check.
	/// </summary>
	private bool CheckTermsOfService()
	{
		bool agreeTermsOfService = PlayerPrefsManager.GetInt<PlayerPrefsManager.UserKey>(PlayerPrefsManager.UserKey.TermsOfServiceAgreement) != 0;
		var agreeVersion = PlayerPrefsManager.GetString<PlayerPrefsManager.UserKey>(PlayerPrefsManager.UserKey.TermsOfServiceAgreementVersion);
		var featureFlag = EnabledFeatures.Instance.GetFlagInfo("TermsOfServiceAgreement");
		var newestVersion = featureFlag != null ? featureFlag.Extra : string.Empty;

		// 利用規約読んでいない場合か、バージョンが古い場合は同意文書を表示する
		if (!agreeTermsOfService || agreeVersion != newestVersion)
		{
			var noticeWebViewInstance = Eagle.UI.UIBehaviour.LoadChildUIFromPrefab(uiCamera.transform, noticeWebPanelPrefab);
			var noticeWebView = noticeWebViewInstance.GetComponent<NoticeWebPanel>();
			noticeWebView.SetupWebView(uiCamera, true);
			noticeWebView.onApprove += () =>
			{
				PlayerPrefsManager.SetInt<PlayerPrefsManager.UserKey>(PlayerPrefsManager.UserKey.TermsOfServiceAgreement, 1);
				PlayerPrefsManager.SetString<PlayerPrefsManager.UserKey>(PlayerPrefsManager.UserKey.TermsOfServiceAgreementVersion, newestVersion);
				OnGameStart();
			};
			noticeWebView.LoadURL(UrlManager.GetWebViewUrl("TERMS_OF_SERVICE_ANDROID"));
			return false;
		}
		
		return true;
	}

	private bool NeedOpenTransferDialog()
	{
		//過去にログインしたアカウントが無い場合は引越しダイアログ
		return !PlayerPrefsManager.GetBool<PlayerPrefsManager.AppKey>(PlayerPrefsManager.AppKey.ExistUser);
	}
	#endregion // Game Start

	#region OnClick
	/// <summary>
	/// Clears ExistUser first, so after this login GameStart shows the transfer manual. A typed
	/// name such as alice becomes device/alice and is sent as both login name and device id.
	/// </summary>
	private void OnDebugLogin()
	{
		PlayerPrefsManager.SetBool<PlayerPrefsManager.AppKey>(PlayerPrefsManager.AppKey.ExistUser, false);
		string userName = userNameInput.text.Trim();
		// An empty or untouched name goes as it is, for LogIn to refuse.
		string loginName = string.IsNullOrEmpty(userName) || userName == userNameInput.defaultText ? userName : string.Format("device/{0}", userName);
		LogIn(loginName, loginName);
	}

	/// <summary>
	/// Only closes the ad banner; no notice UI is opened here.
	/// </summary>
	private void OnShowNoticeWeb() { NoahHandler.Instance.CloseBanner(); }


	/// <summary>
	/// Loads the menu prefab from Resources under the UI camera and hands that camera to its
	/// SmartictLogin component; with no camera assigned it logs an error and opens nothing.
	/// </summary>
	private void OnShowSmartictWeb()
	{
		Camera cam = uiCamera;
		if(cam == null)
		{
			Debug.LogError("Cannot find camera");
			return;
		}
	
		var smartictMenuPrefab = Resources.Load("UIs/SmartictUI/Smartict Menu") as GameObject;
		var smartictMenu = Eagle.UI.UIBehaviour.LoadChildUIFromPrefab(cam.transform, smartictMenuPrefab);
		var login = smartictMenu.GetComponent<SmartictLogin>();
		login.UiCamera = cam;
    }
	#endregion // OnClick

	#region BaseLoginId
	/// <summary>
	/// Returns the stored base id, or on first use takes SystemInfo.deviceUniqueIdentifier and
	/// stores it, so later calls return that same stored value.
	/// </summary>
	private string GetBaseLoginId()
	{
		var deviceUniqueIdentifier = PlayerPrefsManager.GetString<PlayerPrefsManager.AppKey>(PlayerPrefsManager.AppKey.BaseLoginId);
		if(string.IsNullOrEmpty(deviceUniqueIdentifier))
		{
			deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
			PlayerPrefsManager.SetString<PlayerPrefsManager.AppKey>(PlayerPrefsManager.AppKey.BaseLoginId, deviceUniqueIdentifier);
		}

		return deviceUniqueIdentifier;
	}

	/// <summary>
	/// Also sets ExistUser as a side effect: false when it has to build and store a new id of
	/// device/ plus the base id, true when an id was already stored. A first call on a new install
	/// sets false and later calls set true.
	/// </summary>
	private string GetLoginId()
	{
		var loginId = PlayerPrefsManager.GetString<PlayerPrefsManager.AppKey>(PlayerPrefsManager.AppKey.LoginId);
		if(string.IsNullOrEmpty(loginId))
		{
			PlayerPrefsManager.SetBool<PlayerPrefsManager.AppKey>(PlayerPrefsManager.AppKey.ExistUser, false);
			loginId = string.Format("device/{0}", GetBaseLoginId());
			PlayerPrefsManager.SetString<PlayerPrefsManager.AppKey>(PlayerPrefsManager.AppKey.LoginId, loginId);
		}
		else
		{
			PlayerPrefsManager.SetBool<PlayerPrefsManager.AppKey>(PlayerPrefsManager.AppKey.ExistUser, true);
		}

		return loginId;
	}
	#endregion // BaseLoginId

	#region Login/Auto Login
	/// <summary>
	/// GetLoginId runs before GetBaseLoginId, by C# left-to-right argument order, and both read the
	/// same stored base id.
	/// </summary>
	private void AutoLogin()
	{
		loginPanel.gameObject.SetActive(false);
		LogIn(GetLoginId(), GetBaseLoginId());
	}

	/// <summary>
	/// Subscribed to OnErrorHandlerFinished in Awake; reruns the whole login with the stored ids,
	/// as AutoLogin does.
	/// </summary>
	private void HandleLoginError()
	{
		loginPanel.gameObject.SetActive(false);
		LogIn(GetLoginId(), GetBaseLoginId());
	}

	/// <summary>
	/// Returns at once for an empty name or the input's default text. Otherwise the version check,
	/// then version loading with the login request, then the features fetch each go to StartTask
	/// with a callback that calls LogIn again with the same arguments.
	/// </summary>
	private void LogIn(string loginName, string deviceId)
	{
		if (loginName == userNameInput.defaultText || string.IsNullOrEmpty(loginName))
		{
			return;
		}

		var task = webAPI.Interface.CheckVersionAsync(1, VersionLabel.clientVersion)
			.OnComplete(version =>
			{
				if (version.IsCompleted)
				{
					// Login stops here while the update dialog is open; needUpdate makes the next
					// start tap reopen it.
					if (UpdateDialog.IsOpened())
					{
						needUpdate = true;
						return;
					}

					// URLs from the version response replace the API endpoint and asset bundle
					// base before the login request goes out.
					webAPIManager.OnAPIEndpointChanged(version.Result.ApiUrl);
					UrlManager.UpdateUrl("ASSET_BUNDLE_BASE", version.Result.AssetUrl);

					// versionTask is chained before loginTask through ContinueWithTask below, and
					// that chain is what StartTask runs.
					var versionTask = new Task(VersionHolder.Instance.LoadVersions);
					var loginTask = webAPI.Interface.LoginLoginAsync(loginName, VersionLabel.version, deviceId, UserInfo.DeviceInfo)
						.OnComplete(t =>
						{
							if (!t.IsCompleted) return;

							CharacterHoleInfo.lastCourseId = t.Result.LastEnabledCourse;
							
							// The four loads below run one inside another's callback behind this
							// indicator, so all are done before SetUpWebAPI.
							LoadingIndicator.Create(string.Empty);
							LoadingIndicator.Show();

							TextManager.Instance.UpdateTextData(() =>
							{
								MasterDataManager.Instance.UpdateMasterData(() =>
								{
									// PlayerParamを取得
									PlayerParamMaster.Instance.UpdatePlayerParamMaster(() =>
									{
										// ShotDistanceInfoを取得
										ShotDistanceInfoManager.Instance.UpdateShotDistanceInfo(() =>
										{
											LoadingIndicator.Hide();

											SetUpWebAPI(t.Result);
											webAPI.AutoUpdateMaster = true; //マスターは取得した

											// The entry is unregistered before the dialog opens,
											// so the success dialog shows once per transfer.
											object transferId = SharedObjectManager.Get("SMARTICTLOGIN");
											if (transferId != null)
											{ //引越成功
												SharedObjectManager.Unregister("SMARTICTLOGIN");
												OpenSmartictLoginSuccessDialog();
											}

											// The features fetch runs after SetUpWebAPI so
											// GoogleAnalytics.Init can read UserInfo.Id, and
											// AdWords reads the DisableGoogleAdWords flag from the
											// features just loaded.
											var featureTask = EnabledFeatures.Instance.GetEnabledFeatures()
												.OnComplete(features =>
												{
													if (!features.IsCompleted)
													{
														return;
													}

													// ノア広告の起動
													NoahHandler.Instance.Connect();

													// Fox SessionはここでStart
													Fox.SendStartSession();

													// Fox コンバージョン送信
													Fox.SendConversion();

													// GoogleAnalyticsの初期化
													GoogleAnalytics.Init(WebAPIManager.GetInstance().UserInfo.Id);
													
													// Google AdWordsの設定
													GoogleAdWords.IsDisable = EnabledFeatures.Instance.IsFeatureEnabled("DisableGoogleAdWords");
													GoogleAdWords.ConversionInstall();

													// Google Play Games Services
													CreateGooglePlayGameService();
												});
											
											// This callback restarts LogIn from the version check,
											// repeating the whole chain, not only the features
											// fetch.
											webAPI.StartTask(featureTask, () => { LogIn(loginName, deviceId); }, true);
										});
									});
								});
							});
						});

					webAPI.StartTask(versionTask.ContinueWithTask(() => loginTask),
						() => { LogIn(loginName, deviceId); }, true);
				}
			});

		webAPI.StartTask(task, () => { LogIn(loginName, deviceId); }, true);
	}

	/// <summary>
	/// Uses the camera on the 2D UI layer rather than uiCamera, adds the shared close dialog under
	/// it at z -450, and fills title and message from text keys with both buttons disabled.
	/// </summary>
	private void OpenSmartictLoginSuccessDialog()
	{
		var cam = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("2D UI"));
		if (cam == null)
		{
			Debug.LogError("[API] Could not find 2D camera in scene " + Application.loadedLevelName);
			return;
		}

		var dialogPanel = Resources.Load("UIs/Shareds/Close Dialog UI") as GameObject;
		var instance = NGUITools.AddChild(cam.gameObject, dialogPanel);
		instance.SetActive(true);
		instance.transform.localPosition = new Vector3(0, 0, -450);

		var panel = instance.GetComponentInChildren<CloseDialog>();
		panel.Title = TextManager.GetString("SMARTICT_LOGIN_DIALOG_TITLE");
		panel.Message = TextManager.GetString("SMARTICT_LOGIN_DIALOG_MESSAGE");
		panel.EnableLeftButton(false);
		panel.EnableRightButton(false);
	}

	/// <summary>
	/// Copies the session token, user, character, equipment and replay count from the login
	/// response into the shared manager, then updates the login UI.
	/// </summary>
	private void SetUpWebAPI(LoginLoginResponse result)
	{
		var webAPIManager = WebAPIManager.GetInstance();
		var webAPI = webAPIManager.WebAPI;
		((API)webAPI.Interface).SessionToken = result.Token;
		webAPIManager.UserInfo = result.UserInfo;
		webAPIManager.CharacterInfo = result.CharacterInfo;
		webAPIManager.CharacterEquipmentInfo = result.CharacterEquipmentInfo;

		webAPIManager.replayBattleDataCount = result.ReplayBattleDataCount;

		// Uses Unity's overloaded null check on the serialized panel before touching the login UI.
		if (loginPanel != null && loginPanel.gameObject != null)
		{
			loginStatusLabel.text = string.Empty;
			loginPanel.gameObject.SetActive(false);
			StartOKSprite.SetActive(true);
		}

		// Login後なら、チェックを行う
		if (webAPIManager.CharacterInfo != null)
		{
			// A user with no character yet skips the encounter check.
			ChallengerEncount.Instance.CheckEncount(ChallengerEncount.EncountCheckType.Login);
		}
	}
	#endregion // Login/Auto Login

	#region AndroidBackKey
	/// <summary>
	/// Sets EventReceived on the listener before opening the application quit dialog.
	/// </summary>
	public void OnAndroidBackButton(AndroidBackListener listener)
	{
		listener.EventReceived = true;
		AndroidBackListener.ApplicationQuitDialog();
	}
	#endregion

	#region GooglePlayGameServices
	private void CreateGooglePlayGameService()
	{
		// Called from the features callback, so it runs after each successful login.
		if (!GooglePlayGameServices.IsEnabled)
		{
			return;
		}

		GooglePlayGameServices.Create();
		// Unsubscribed in OnDestroy, since the service instance outlives this scene; a login run
		// again adds it once more, so it is taken off first.
		GooglePlayGameServices.Instance.onLoggedin -= EnableGooglePlayGameServiceButton;
		GooglePlayGameServices.Instance.onLoggedin += EnableGooglePlayGameServiceButton;
	}

	private void EnableGooglePlayGameServiceButton()
	{
		googlePlayGameServiceAchievementsButton.SetActive(true);
	}
	#endregion
}
