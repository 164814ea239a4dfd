/*
 * Exercises the tutorial: character creation on the select scene, the home tutorial that greets a
 * new character, and the state-machine actions, dialogs, NPC windows and scenarios it is built
 * from. LogIn either seeds a player at a given tutorial step or leaves the device unregistered.
 * StartTutorial starts the CharacterCreate step and returns the manager's machine, so a test can
 * Enter one action at a time and read LastEvent. Because windows are built over several frames,
 * Text and Press wait for their objects before reading or clicking.
 */
using System;
using System.Collections.Generic;
using Example;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Server;
using Solleren.Eagle.Network;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	const string WindowObject = "Controller/uiCamera/NPCWindow(Clone)";
	const string Window = WindowObject + "/";
	const string Select = "CharacterSelectController/CharacterSelect";

	// Logs in at the title; with a step, as a player with a character whose tutorial is at it. The title's UI camera stays.
	void LogIn(int tutorialStep = -1)
	{
		// With no step given, no player and no login id are stored, which is what the new-user
		// tests need.
		if (tutorialStep >= 0)
		{
			Players.Add(server.State, "device/player", tutorialStep);
			PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
		}
		Application.LoadLevel("Title");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/StartOKSprite") != null, 300));
	}

	Fsm StartTutorial()
	{
		LogIn(100);
		TutorialManager.Instance.StartTutorial(TutorialStepID.CharacterCreate);
		return TutorialManager.Instance.Fsm.Fsm;
	}

	static void Click(string path)
	{
		GameObject.Find(path).SendMessage("OnClick");
	}

	// Clicks a button of the NPC window once the window is built and the button sends to its receiver.
	static void Press(string button, string window = Window)
	{
		// Waits up to 100 frames until the button exists and its UIButtonMessage has a target. A
		// click made before the target is set would reach nothing.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(window + button) != null && GameObject.Find(window + button).GetComponent<UIButtonMessage>().target != null, 100));
		Click(window + button);
	}

	static string Text(string path)
	{
		// Waits up to 100 frames for the label to exist before reading it.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(path) != null, 100));
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void NewUserCreatesACharacterAndTheTutorialTakesItHome()
	{
		// Points the state-machine graph loader at TutorialGraph.Load, so the home tutorial runs
		// its graph.
		PlayMakerFSM.LoadGraph = TutorialGraph.Load;
		LogIn();
		Application.LoadLevel("CharacterSelect");
		GameObject select = GameObject.Find(Select);

		Click(Select + "/Female");
		select.SendMessage("SetRandomDefaultCharacterName");
		string name = select.transform.Find("usernameInput").GetComponent<UIInput>().text;
		// The random name comes from the female list, which holds the two names shown.
		Assert.Contains(name, new[] { "ハナコ", "ユキ" });
		select.SendMessage("OnSelectDecide");
		Assert.Equal("女性キャラクターでよろしいですか？", Text(Select + "/confirmDialog/messageLabel"));
		// Confirming sends the new character to the server and moves on to home.
		GameObject.Find(Select + "/confirmDialog").SendMessage("OnYesClick");

		// Home's tutorial welcomes the new character by name, its first step saved.
		const string home = "Main Menu HUD(Clone)/ui2dCamera/";
		const string welcome = home + "NPCWindow(Clone)/Dialog Bottom/Panel/Table/";
		Assert.Equal("ようこそ、" + name + "さん！", Text(welcome + "01Text(Clone)"));
		var character = server.State.Characters.Find(c => (string)c["name"] == name);
		// The female choice is stored as gender 2, and the new character becomes the one the
		// client holds.
		Assert.Equal(2, (int)character["gender"]);
		Assert.Equal((int)character["id"], WebAPIManager.GetInstance().CharacterInfo.Id);
		// A new character starts with exactly one unlocked hole in the shared list.
		Assert.Single((List<CharacterHoleInfo>)Eagle.SharedObjectManager.Get(Hole.sharedKeyUnlockHoleList));
		var user = server.State.Users.Find(u => (int)u["selectedCharacterId"] == (int)character["id"]);
		Assert.Equal((int)TutorialStepID.CharacterCreate, (int)user["tutorialStep"]);

		// Its OK ends the tutorial: home again, run as for any player, opens the day's news.
		Press("00Button Set1(Clone)/OK Button", welcome);
		// The OK ends the tutorial: the step moves to GolfPlayTips, the manager drops its machine,
		// and home opens the news panel.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(home + "noticeWebPanelPrefab(Clone)") != null, 300));
		Assert.Equal((int)TutorialStepID.GolfPlayTips, (int)user["tutorialStep"]);
		Assert.Null(TutorialManager.Instance.Fsm);
	}

	[Fact]
	public void PlayerWhoLeftTheTutorialIsWelcomedAtHomeAndEndsIt()
	{
		PlayMakerFSM.LoadGraph = TutorialGraph.Load;
		// A player saved at the CharacterCreate step is greeted again after a normal login.
		LogIn((int)TutorialStepID.CharacterCreate);
		Click("GameStart Panel");
		Click("Controller/uiCamera/noticeWebPanelPrefab(Clone)/approveButton");

		const string home = "Main Menu HUD(Clone)/ui2dCamera/";
		const string welcome = home + "NPCWindow(Clone)/Dialog Bottom/Panel/Table/";
		Assert.Equal("ようこそ、Playerさん！", Text(welcome + "01Text(Clone)"));
		Press("00Button Set1(Clone)/OK Button", welcome);
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(home + "noticeWebPanelPrefab(Clone)") != null, 300));
		var user = server.State.Users.Find(u => (string)u["loginId"] == "device/player");
		Assert.Equal((int)TutorialStepID.GolfPlayTips, (int)user["tutorialStep"]);
	}

	[Fact]
	public void NoCharacterOrNoNameIsNotSent()
	{
		LogIn();
		Application.LoadLevel("CharacterSelect");
		GameObject select = GameObject.Find(Select);

		// Deciding with no character shows an error. A name of only spaces is then refused as
		// empty.
		select.SendMessage("OnSelectDecide");
		Assert.Equal("キャラクターを選んでください", Text(Select + "/errorLabel"));
		Click(Select + "/Male");
		select.SendMessage("OnSelectDecide");
		select.transform.Find("usernameInput").GetComponent<UIInput>().text = "  ";
		GameObject.Find(Select + "/confirmDialog").SendMessage("OnYesClick");

		Assert.Equal("名前を入力してください", Text(Select + "/errorLabel"));
		// Runs 30 frames and ignores the result, giving any call time to reach the server before
		// checking that no character was stored.
		EngineHost.RunUntil(() => false, 30);
		Assert.Empty(server.State.Characters);
	}

	[Fact]
	public void ActionsSaveTheStepAndSetAFlag()
	{
		Fsm fsm = StartTutorial();
		var user = server.State.Users.Find(u => (string)u["loginId"] == "device/player");

		// isLocal false sends the step to the server. The test waits for the client's copy to
		// change, then checks the server record.
		fsm.Enter(new SaveTutorialPlayMakerAction { step = TutorialStepID.AreaSelect, isLocal = false });
		Assert.True(EngineHost.RunUntil(() => WebAPIManager.GetInstance().UserInfo.TutorialStep == 200, 100));
		Assert.Equal(200, (int)user["tutorialStep"]);

		var setFlag = new SetUserFlag { key = new FsmString { Value = "TutorialGolf" }, value = new FsmString { Value = "1" } };
		fsm.Enter(setFlag);
		// SetUserFlag finishes over frames. The next check reads the cached flags, so its FOUND
		// event is already set without waiting.
		Assert.True(EngineHost.RunUntil(() => setFlag.Finished, 100));

		var found = new FsmEvent("FOUND");
		fsm.Enter(new ExistUserFlag { key = new FsmString { Value = "TutorialGolf" }, isTrue = found, isFalse = new FsmEvent("MISSING") });
		Assert.Same(found, fsm.LastEvent);
	}

	[Fact]
	public void FlagNotCachedIsFetchedFromTheServer()
	{
		Fsm fsm = StartTutorial();
		// Dropping the cached flags makes the check ask the server. The flag was never set there,
		// so MISSING arrives later.
		Eagle.SharedObjectManager.Unregister("UserFlags");

		var missing = new FsmEvent("MISSING");
		fsm.Enter(new ExistUserFlag { key = new FsmString { Value = "TutorialGolf" }, isTrue = new FsmEvent("FOUND"), isFalse = missing });

		Assert.True(EngineHost.RunUntil(() => fsm.LastEvent == missing, 100));
	}

	[Fact]
	public void EveryYesNoPressReachesTheStateMachine()
	{
		Fsm fsm = StartTutorial();
		const string dialog = "Controller/uiCamera/YesNo Dialog UI(Clone)/";

		// A first press that names no sender reaches it too.
		TutorialManager.Instance.gameObject.SendMessage("OnYesButtonClick");
		Assert.Equal(PlayMakerController.OnYesButtonClickEvent, fsm.LastEvent.Name);
		fsm.Enter(new YesNoDialogPlayMakerAction { eventReceiver = new FsmOwnerDefault(), title = new FsmString(), message = new FsmString(), position = new FsmVector3 { UseVariable = true }, dialogType = YesNoDialogPanel.DIALOG_TYPE.YES_NO });
		// In the yes/no dialog the right button maps to the yes event and the left button to the
		// no event.
		Click(dialog + "rightButton");
		Assert.Equal(PlayMakerController.OnYesButtonClickEvent, fsm.LastEvent.Name);

		fsm.Enter(new YesNoDialogPlayMakerAction { eventReceiver = new FsmOwnerDefault(), title = new FsmString(), message = new FsmString(), position = new FsmVector3 { UseVariable = true }, dialogType = YesNoDialogPanel.DIALOG_TYPE.YES_NO });
		Click(dialog + "leftButton");
		Assert.Equal(PlayMakerController.OnNoButtonClickEvent, fsm.LastEvent.Name);
	}

	[Fact]
	public void NpcWindowActionPassesItsButtonToTheStateMachine()
	{
		Fsm fsm = StartTutorial();

		// Window 1 with no keyword replacements. Its OK button reaches the machine as the yes
		// event.
		fsm.Enter(new NPCWindowPlayMakerAction { npcWindowId = new FsmInt { Value = 1 }, eventReceiver = new FsmOwnerDefault(), parent = new FsmGameObject { UseVariable = true }, position = new FsmVector3 { UseVariable = true }, replaceKeyword = new ReplaceKeyword[0] });
		Press("Dialog Bottom/Panel/Table/00Button Set1(Clone)/OK Button");

		Assert.Equal(PlayMakerController.OnYesButtonClickEvent, fsm.LastEvent.Name);
		// Exiting the action closes its window one frame later.
		fsm.Exit();
		EngineHost.Step();
		Assert.Null(GameObject.Find(WindowObject));
	}

	[Fact]
	public void NpcWindowActionLeftInTheFrameItEnteredOpensNoWindow()
	{
		Fsm fsm = StartTutorial();

		fsm.Enter(new NPCWindowPlayMakerAction { npcWindowId = new FsmInt { Value = 1 }, eventReceiver = new FsmOwnerDefault(), parent = new FsmGameObject { UseVariable = true }, position = new FsmVector3 { UseVariable = true }, replaceKeyword = new ReplaceKeyword[0] });
		// Exiting in the same frame the action entered means no window opens, even 30 frames
		// later.
		fsm.Exit();
		EngineHost.RunUntil(() => false, 30);

		Assert.Null(GameObject.Find(WindowObject));
	}

	[Fact]
	public void ScenarioPlaysItsLinesAndCallsBack()
	{
		LogIn(700);
		bool finished = false;

		// The callback runs only after the last line's Back button. After that the scenario's
		// played flag is registered as true.
		Scenario.Play("Tutorial_01", () => finished = true);
		Assert.Equal("ようこそ、Playerさん！", Text(Window + "Dialog Bottom/Panel/Table/01Text(Clone)"));
		Press("Dialog Bottom/Panel/Table/00Button Set1(Clone)/OK Button");
		Press("Dialog Top/Panel/Table/01Button Set2(Clone)/Yes Button");
		Assert.Equal("新しいホールが解放されました！", Text(Window + "Dialog Bottom/Panel/Table/00Text(Clone)"));
		Assert.False(finished);
		Press("Back/Button");

		Assert.True(finished);
		Assert.Equal(true, Eagle.SharedObjectManager.Get("ScenarioFlag_Tutorial_01"));
	}

	[Fact]
	public void ScenarioPlayedOnceStopsAtItsOnceLine()
	{
		LogIn(700);
		// With the played flag already set, the scenario ends at its once line after the Yes, with
		// no Back, and the window is gone a frame later.
		Eagle.SharedObjectManager.Register("ScenarioFlag_Tutorial_01", true);
		bool finished = false;

		Scenario.Play("Tutorial_01", () => finished = true);
		Press("Dialog Bottom/Panel/Table/00Button Set1(Clone)/OK Button");
		Press("Dialog Top/Panel/Table/01Button Set2(Clone)/Yes Button");

		Assert.True(finished);
		EngineHost.Step();
		Assert.Null(GameObject.Find(WindowObject));
	}

	[Fact]
	public void UnlockedHolesShowTheirWindowsInTurn()
	{
		LogIn(700);
		// Two hole ids are queued. After the Back press the callback has run and the stored list
		// of newly unlocked holes is cleared.
		UnlockedHoleNPCWindow.AddUnlockedHoleId(2);
		UnlockedHoleNPCWindow.AddUnlockedHoleId(1);
		bool done = false;

		UnlockedHoleNPCWindow.ShowWindow(() => done = true);
		Assert.Equal("新しいホールが解放されました！", Text(Window + "Dialog Bottom/Panel/Table/00Text(Clone)"));
		Press("Back/Button");

		Assert.True(done);
		Assert.Equal("", PlayerPrefsManager.GetString(PlayerPrefsManager.CharacterKey.NewUnlockedHoleList));
	}
}
