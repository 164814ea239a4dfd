/*
 * Covers the support features reached from the title and home: transfer id login, the contact
 * form, volume config, play games reporting, error reports, asset and image downloads, and invite
 * and serial codes. Many checks read log, which collects each Unity log message once a test
 * registers its callback; mail, web view and play games calls show up there as log lines.
 * OpenFromSubMenu logs a player in and opens a home sub-menu entry. TitleLogsIn only reaches the
 * title's start button. Tests that change what the server serves while the game runs do so under
 * lock(server.State).
 */
using System;
using System.Collections.Generic;
using Eagle;
using Example;
using Server;
using UnityEngine;
using Xunit;

public class SupportTests : GameTest
{
	/// <summary>
	/// Filled only by the log callback that a test registers; it stays empty in tests that never
	/// register one.
	/// </summary>
	readonly List<string> log = new List<string>();

	[Fact]
	public void TransferIdLogsInAndTitleShowsSuccess()
	{
		// The player is registered under the login id that a successful transfer id T123 must
		// store.
		Players.Add(server.State, "smartict/T123", 700);
		Application.LoadLevel("Title");
		Find("Controller").SendMessage("OnShowSmartictWeb");
		Assert.NotNull(Find("Controller/uiCamera/Smartict Menu(Clone)/loginPanel"));

		Find("Controller/uiCamera/Smartict Menu(Clone)/transferIdInput").GetComponent<UIInput>().text = "T123";
		Find("Controller/uiCamera/Smartict Menu(Clone)").SendMessage("OnLoginButton");

		Assert.True(EngineHost.RunUntil(() => Find("Controller/uiCamera/Close Dialog UI(Clone)") != null, 300));
		// Success stores that login id in player prefs and leaves nothing under SMARTICTLOGIN in
		// SharedObjectManager.
		Assert.Equal("smartict/T123", PlayerPrefsManager.GetString(PlayerPrefsManager.AppKey.LoginId));
		Assert.Null(SharedObjectManager.Get("SMARTICTLOGIN"));
	}

	[Fact]
	public void RefusedTransferIdLeavesTheDevicesLoginForTheNextStart()
	{
		Players.Add(server.State, "device/player", 700);
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
		Application.LoadLevel("Title");
		Find("Controller").SendMessage("OnShowSmartictWeb");
		// An id the server does not know. The stored device login must survive, so that the next
		// start still logs in as device/player.
		Find("Controller/uiCamera/Smartict Menu(Clone)/transferIdInput").GetComponent<UIInput>().text = "WRONG-9";
		Find("Controller/uiCamera/Smartict Menu(Clone)").SendMessage("OnLoginButton");

		Assert.True(EngineHost.RunUntil(() => Find("Controller/uiCamera/Close Dialog UI(Clone)") != null, 300));
		Assert.Equal("device/player", PlayerPrefsManager.GetString(PlayerPrefsManager.AppKey.LoginId));
		TitleTests.StartAndApprove();
		Assert.True(EngineHost.RunUntil(() => Find(Hud + "Header UI(Clone)") != null, 300));
	}

	const string Hud = "Main Menu HUD(Clone)/ui2dCamera/";
	const string Form = Hud + "Contact HUD(Clone)/";
	const string Contents = Form + "contactPanel/Contact Draggable Panel/Contact Draggable Panel Contents/";
	/// <summary>
	/// The contact type pull-down's button, which opens the popup of types.
	/// </summary>
	const string PullDown = Contents + "Contact Type Root/Contact Type Pull Down/Contact Type Button Main/Contact Type ButtonS";

	static GameObject Find(string path)
	{
		return GameObject.Find(path);
	}

	// A player past the tutorial logs in and opens a sub-menu entry at home.
	void OpenFromSubMenu(string entry)
	{
		Players.Add(server.State, "device/player", 700);
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
		TitleTests.StartAndApprove();
		Assert.True(EngineHost.RunUntil(() => Find(Hud + "Header UI(Clone)") != null, 300));
		// Registered after login, so log holds only messages from the sub-menu onward.
		Application.RegisterLogCallback((text, trace, type) => log.Add(text));
		Find(Hud + "Header UI(Clone)").SendMessage("OnClickSubMenuButton");
		Find(Hud + "Header UI(Clone)/SubMenu(Clone)/Menu Button Panel/Menu Button Grid/" + entry).SendMessage("OnClick");
	}

	[Fact]
	public void ContactFormChecksFieldsThenOpensMail()
	{
		OpenFromSubMenu("Contact");
		var textBg = Find(Contents + "Contact Contents Root/Contact Contents Input/Text Background").GetComponent<UISprite>();

		// Nothing chosen or typed: the fields turn pink and the dialog says so.
		Find(Contents + "Submit Button").SendMessage("OnClick");
		// With nothing chosen or typed, the text background is no longer white, and the YesNo
		// dialog is dismissed.
		Assert.NotEqual(Color.white, textBg.color);
		Find(Hud + "YesNo Dialog UI(Clone)/rightButton").SendMessage("OnClick");

		Find(PullDown).SendMessage("OnClick");
		// The popup entry is found by its name, which is the contact type itself.
		Find(Form + "popupRootObj/不具合").SendMessage("OnClick");
		var input = Find(Contents + "Contact Contents Root/Contact Contents Input");
		input.GetComponent<UIInput>().text = "ボールが消えました";
		// The input is deselected before submitting, as when the player leaves the field.
		input.SendMessage("OnSelect", false);
		Find(Contents + "Submit Button").SendMessage("OnClick");

		Assert.Equal(Color.white, textBg.color);
		// The mail opens as a mailto URL that carries the chosen type, URL-escaped.
		Assert.Contains(log, line => line.StartsWith("OpenURL mailto:") && line.Contains(Uri.EscapeDataString("不具合")));

		Find(Form + "Privacy Policy Button").SendMessage("OnClick");
		// The privacy policy loads in the web view, ending in its text key.
		Assert.Contains(log, line => line.StartsWith("UniWebView: load") && line.EndsWith("PRIVACY_POLICY"));
	}

	[Fact]
	public void ContactTextOverTheLimitIsNotSent()
	{
		OpenFromSubMenu("Contact");
		Find(PullDown).SendMessage("OnClick");
		Find(Form + "popupRootObj/不具合").SendMessage("OnClick");
		var input = Find(Contents + "Contact Contents Root/Contact Contents Input");
		// One character over contentTextMaxLegnth: the dialog names the limit and no URL is
		// opened.
		input.GetComponent<UIInput>().text = new string('a', ContactHUDManager.contentTextMaxLegnth + 1);
		input.SendMessage("OnSelect", false);
		Find(Contents + "Submit Button").SendMessage("OnClick");

		Assert.Contains(ContactHUDManager.contentTextMaxLegnth.ToString(), Find(Hud + "YesNo Dialog UI(Clone)/messageLabel").GetComponent<UILabel>().text);
		Assert.DoesNotContain(log, line => line.StartsWith("OpenURL"));
	}

	[Fact]
	public void AndroidBackClosesPullDownAndFormScrollsAgain()
	{
		OpenFromSubMenu("Contact");
		var form = Find(Form + "contactPanel/Contact Draggable Panel").GetComponent<UIDraggablePanel>();
		Find(PullDown).SendMessage("OnClick");
		// Opening the pull-down turns off the form's dragging; the back key must close the popup
		// and turn dragging on again.
		Assert.False(form.enabled);

		// The back listener is passed as the message's argument.
		Find(Form.TrimEnd('/')).SendMessage("OnAndroidBackButton", Find("AndroidBackListener").GetComponent<AndroidBackListener>());

		Assert.Null(Find(Form + "popupRootObj"));
		Assert.True(form.enabled);
	}

	[Fact]
	public void VolumeSliderAndMuteAreStoredAndApplied()
	{
		OpenFromSubMenu("Config");
		Assert.True(EngineHost.RunUntil(() => Find("Controller/BGM Volume") != null, 100));
		var row = Find("Controller/BGM Volume");
		var slider = Find("Controller/BGM Volume/slider").GetComponent<UISlider>();

		// Setting sliderValue takes effect at once: VolumeManager.BGM and the sound manager's
		// AudioSource both become 0.4.
		slider.sliderValue = 0.4f;
		Assert.Equal(0.4f, VolumeManager.BGM);
		Assert.Equal(0.4f, Find("SoundManager").GetComponent<AudioSource>().volume);
		Assert.Null(Find("Controller/BGM Volume/bar2"));

		// Mute sets BGM to 0, and a second press restores the 0.4 from before. SE is left at 1.
		row.SendMessage("OnClickMuteButton");
		Assert.Equal(0f, VolumeManager.BGM);
		row.SendMessage("OnClickMuteButton");
		Assert.Equal(0.4f, VolumeManager.BGM);
		Assert.Equal(1f, VolumeManager.SE);
	}

	[Fact]
	public void PlayGamesSignsInOpensLeaderboardAndReportsAtHome()
	{
		Players.Add(server.State, "device/player", 700);
		// An unlocked hole 10 makes the login report its achievement at 100.
		server.State.UnlockedHoles.Add(State.HoleRecord((int)server.State.Characters[0]["id"], 10));
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
		Application.LoadLevel("Title");
		Assert.True(EngineHost.RunUntil(() => Find("Controller/googlePlayGameServiceAchievementsButton") != null, 300));
		Application.RegisterLogCallback((text, trace, type) => log.Add(text));

		// The achievements button is clicked before start. The log must then hold the leaderboard
		// line and, after login, the hole 10 achievement and a total score of 0.
		Find("Controller/googlePlayGameServiceAchievementsButton").SendMessage("OnClick");
		Find("GameStart Panel").SendMessage("OnClick");
		Find("Controller/uiCamera/noticeWebPanelPrefab(Clone)/approveButton").SendMessage("OnClick");

		Assert.True(EngineHost.RunUntil(() => log.Contains("PlayGames: achievement ACHIEVEMENT_ID_HOLE_10 100"), 300));
		Assert.Contains("PlayGames: leaderboard", log);
		Assert.Contains("PlayGames: score 0 on LEADERBOARD_ID_TOTAL_PLAY_POINT", log);
	}

	// The texts of the error reports that the server got, in order.
	List<string> Reports()
	{
		// ConvertAll builds a new list while the lock is held, so reports that arrive later do not
		// change what the caller holds.
		lock (server.State)
		{
			return server.State.ErrorReports.ConvertAll(report => (string)report["text"]);
		}
	}

	static void Wait(float seconds)
	{
		// Waits by game time rather than by steps, and gives up after 1000 steps.
		float end = Time.time + seconds;
		EngineHost.RunUntil(() => Time.time >= end, 1000);
	}

	[Fact]
	public void ExceptionIsReportedAndErrorSceneReturnsToTitle()
	{
		Application.LoadLevel("Title");
		Wait(6);

		Debug.LogException(new InvalidOperationException("boom"));

		// The exception reaches the server as a report, and the Error scene loads; clicking its
		// panel returns to the title at once.
		Assert.True(EngineHost.RunUntil(() => Reports().Exists(text => text.StartsWith("InvalidOperationException: boom")), 100));
		Assert.Equal("Error", Application.loadedLevelName);
		Find("Error Panel").SendMessage("OnClick");
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void ReportsAreThrottledAndFiltered()
	{
		Application.LoadLevel("Title");
		Wait(6);

		// second comes right after first and is dropped. third comes after the six-second wait and
		// is sent. The RpcException warning just before third is filtered out, since third would
		// otherwise fall close after it and be dropped too.
		Debug.LogError("first");
		Debug.LogError("second");
		Wait(6);
		Debug.LogWarning("RpcException 1 - メンテナンス中です");
		Debug.LogWarning("third");
		Wait(1);

		// Texts are trimmed so that only the message itself is compared.
		Assert.Equal(new[] { "first", "third" }, Reports().ConvertAll(text => text.Trim()));
	}

	[Fact]
	public void ConfigPanelIsDownloadedUnderTheProgress()
	{
		OpenFromSubMenu("Config");
		var progress = Find("NowLoading(Clone)/Loading Camera/NowLoading Anchor/NowLoading Panel/progressLabel").GetComponent<UILabel>();

		Assert.True(EngineHost.RunUntil(() => Find("mainAsset(Clone)") != null, 100));
		// The label was found before the load. Once the panel's asset is in, its text ends in %
		// and the loading screen is gone.
		Assert.EndsWith("%", progress.text);
		Assert.Null(Find("NowLoading(Clone)"));
		Assert.DoesNotContain(log, line => line.StartsWith("Unknown asset"));
	}

	// The title logs in, which gives the asset URL and the bundles' versions.
	void TitleLogsIn()
	{
		Application.LoadLevel("Title");
		Assert.True(EngineHost.RunUntil(() => Find("Controller/StartOKSprite") != null, 300));
		// Registered once the start button shows, so log misses the title's own login messages.
		Application.RegisterLogCallback((text, trace, type) => log.Add(text));
	}

	static LoadObject Download(string path)
	{
		// Blocks until the loader calls back or the limit runs out; in the second case it returns
		// null.
		LoadObject result = null;
		AssetLoader.LoadAsync(path, load => result = load);
		EngineHost.RunUntil(() => result != null, 300);
		return result;
	}

	[Fact]
	public void MissingBundleIsNotRetried()
	{
		TitleLogsIn();
		var load = Download("UIs/Missing");

		// A 404 is final: the error comes back with no retry logged.
		Assert.Contains("404", load.ErrorMsg);
		Assert.DoesNotContain(log, line => line.StartsWith("[ASSET BUNDLE] Retry"));
	}

	[Fact]
	public void FailedDownloadIsRetriedThreeTimes()
	{
		TitleLogsIn();
		// With the server stopped every attempt fails, so three retries are logged before the
		// error comes back.
		server.Stop();
		var load = Download("UIs/ConfigUI");

		Assert.NotNull(load.ErrorMsg);
		Assert.Equal(3, log.FindAll(line => line.StartsWith("[ASSET BUNDLE] Retry")).Count);
	}

	[Fact]
	public void UnansweredDownloadAsksToRetryOrGoToTheTitle()
	{
		TitleLogsIn();
		const string held = "/assets/Android/UIs/ConfigUI.unity3d";
		// A held path gets no reply, so the dialog appears only after at least timeoutSeconds of
		// game time.
		server.State.HeldPaths.Add(held);
		LoadObject result = null;
		AssetLoader.LoadAsync("UIs/ConfigUI", load => result = load);
		float start = Time.time;

		Assert.True(EngineHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<YesNoDialogPanel>() != null, 1000));
		Assert.True(Time.time - start >= AssetLoader.timeoutSeconds);
		lock (server.State) server.State.HeldPaths.Remove(held);
		// The path is released first, then rightButton retries the download and the bundle
		// arrives.
		UnityEngine.Object.FindObjectOfType<YesNoDialogPanel>().transform.Find("rightButton").SendMessage("OnClick");
		Assert.True(EngineHost.RunUntil(() => result != null, 100));
		Assert.NotNull(result.AssetBundle);

		// An image this time, which the title's scene change leaves unloaded; asked again, it loads.
		const string image = "/assets/Android/Images/Banner_Event01.unity3d";
		lock (server.State) server.State.HeldPaths.Add(image);
		// The cache is cleared so the image must be downloaded rather than served from memory.
		ImageLoader.ClearImageCache();
		bool loaded = false;
		// Kept so the test can see the scene change destroy the title's old Controller.
		var controller = Find("Controller");
		ImageLoader.LoadImageToTexture("Banner_Event01", null, () => loaded = true);
		var loader = UnityEngine.Object.FindObjectOfType<AssetLoader>();
		Assert.True(EngineHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<YesNoDialogPanel>() != null, 1000));
		// leftButton goes to the title. Unity's bool test on a destroyed object gives false, so
		// the old Controller and the AssetLoader are gone and the callback never ran.
		UnityEngine.Object.FindObjectOfType<YesNoDialogPanel>().transform.Find("leftButton").SendMessage("OnClick");
		EngineHost.RunUntil(() => false, 10);

		Assert.False(controller);
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.False(loader);
		Assert.False(loaded);
		lock (server.State) server.State.HeldPaths.Remove(image);
		ImageLoader.LoadImageToTexture("Banner_Event01", null, () => loaded = true);
		Assert.True(EngineHost.RunUntil(() => loaded, 100));
	}

	[Fact]
	public void ImageIsDownloadedOnceAndThenServedFromTheCache()
	{
		TitleLogsIn();
		var first = new GameObject("first").AddComponent<UITexture>();
		bool loaded = false;
		ImageLoader.LoadImageToTexture("Banner_Event01", first, () => loaded = true);
		Assert.True(EngineHost.RunUntil(() => loaded, 100));

		var second = new GameObject("second").AddComponent<UITexture>();
		// The second request has no callback. It starts no AssetLoader and gets the same texture
		// as the first.
		ImageLoader.LoadImageToTexture("Banner_Event01", second);

		Assert.Null(UnityEngine.Object.FindObjectOfType<AssetLoader>());
		Assert.Same(first.mainTexture, second.mainTexture);
		Assert.NotNull(first.mainTexture);
	}

	[Fact]
	public void ImageAskedForAgainWhileItLoadsCallsBackBoth()
	{
		TitleLogsIn();
		ImageLoader.ClearImageCache();
		bool first = false, second = false;
		// Both requests are made before any download finishes, and each callback must still run.
		ImageLoader.LoadImageToTexture("Banner_Event01", null, () => first = true);
		ImageLoader.LoadImageToTexture("Banner_Event01", null, () => second = true);

		Assert.True(EngineHost.RunUntil(() => first && second, 100));
	}

	[Fact]
	public void FailedLoadEndsOnTheErrorSceneWhoseTitleLogsInAgain()
	{
		Application.LoadLevel("Title");
		Assert.True(EngineHost.RunUntil(() => Find("Controller/StartOKSprite") != null, 300));
		// An NPC window shows an image that the server does not have.
		var image = new NPC_WINDOW_DATA.WindowConponent { type = "Image", value = "Missing" };
		NPCWindow.Open(new NPC_WINDOW_DATA { positionType = "Center", atlasName = "NPCAtlas", components = new List<NPC_WINDOW_DATA.WindowConponent> { image } }, Eagle.UI.UIBehaviour.Find2DUiCamera(), null);
		// An image the server lacks makes the window's load fail, and the failure ends on the
		// Error scene.
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Error", 300));

		Find("Error Panel").SendMessage("OnClick");
		// The title reached from the error panel logs in again, showing its start button.
		Assert.True(EngineHost.RunUntil(() => Find("Controller/StartOKSprite") != null, 300));
	}

	// Types the code's parts into the code panel's inputs and sends it.
	static void SendCode(string panel, params string[] parts)
	{
		// Input names count from 1, so parts[0] goes into Input 1.
		for (int i = 0; i < parts.Length; i++)
		{
			Find("Controller/" + panel + "/Input " + (i + 1)).GetComponent<UIInput>().text = parts[i];
		}
		Find("Controller/Submit Button").SendMessage("OnClick");
	}

	[Fact]
	public void InviteCodeGivesAPresent()
	{
		OpenFromSubMenu("Invite Code");
		Assert.True(EngineHost.RunUntil(() => Find("Controller/Camera/Header UI(Clone)") != null, 100));
		// The invite panel is shown here and the serial panel is not.
		Assert.Null(Find("Controller/serialCodePanel"));

		SendCode("inviteCodePanel", "AB12", "CD34");

		Assert.True(EngineHost.RunUntil(() => Find("Controller/Camera/YesNo Dialog UI(Clone)") != null, 100));
		Assert.StartsWith("招待コード", Find("Controller/Camera/YesNo Dialog UI(Clone)/messageLabel").GetComponent<UILabel>().text);
		// Success shows the message, raises PresentItemCount to 1 and clears the first input.
		Assert.Equal(1, WebAPIManager.GetInstance().CharacterInfo.PresentItemCount);
		Assert.Equal("", Find("Controller/inviteCodePanel/Input 1/Label").GetComponent<UILabel>().text);
	}

	[Fact]
	public void WrongCodeShowsTheServersErrorAndStays()
	{
		OpenFromSubMenu("Serial Code");
		Assert.True(EngineHost.RunUntil(() => Find("Controller/Camera/Header UI(Clone)") != null, 100));

		SendCode("serialCodePanel", "SR01", "2024", "BALL");

		// The server's refusal arrives as an RpcException log line that carries its message.
		Assert.True(EngineHost.RunUntil(() => log.Contains("RpcException 3 - このコードは使えません"), 100));
		// Thirty more steps give any dialog time to appear. None may appear, and the scene and the
		// typed input stay as they were.
		EngineHost.RunUntil(() => false, 30);
		Assert.Null(Find("Controller/Camera/YesNo Dialog UI(Clone)"));
		Assert.Equal("CodeInput", Application.loadedLevelName);
		Assert.Equal("BALL", Find("Controller/serialCodePanel/Input 3/Label").GetComponent<UILabel>().text);
	}
}
