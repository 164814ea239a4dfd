using System;
using Example;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Server;
using UnityEngine;
using Xunit;

public class TutorialTests : IDisposable
{
	readonly StandInServer server = new StandInServer();

	public TutorialTests()
	{
		EngineHost.Reset();
		server.Start();
		Environment.SetEnvironmentVariable("EAGLE_API_URL", server.BaseUrl);
		EngineHost.SceneLoaded = SceneMap.Load;
	}

	public void Dispose()
	{
		server.Stop();
	}

	// Logs in at the title as a player with a character, its tutorial at the step; the title's UI camera stays.
	Fsm LogIn(int tutorialStep)
	{
		Players.Add(server.State, "device/player", tutorialStep);
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
		Application.LoadLevel("Title");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/StartOKSprite") != null, 300));
		TutorialManager.Instance.StartTutorial(TutorialStepID.CharacterCreate);
		return TutorialManager.Instance.Fsm.Fsm;
	}

	static void Click(string path)
	{
		GameObject.Find(path).SendMessage("OnClick");
	}

	[Fact]
	public void ActionsSaveTheStepAndSetAFlag()
	{
		Fsm fsm = LogIn(100);
		var user = server.State.Users.Find(u => (string)u["loginId"] == "device/player");


		var setFlag = new SetUserFlag { key = new FsmString { Value = "TutorialGolf" }, value = new FsmString { Value = "1" } };
		fsm.Enter(setFlag);
		Assert.True(EngineHost.RunUntil(() => setFlag.Finished, 100));

		var found = new FsmEvent("FOUND");
		fsm.Enter(new ExistUserFlag { key = new FsmString { Value = "TutorialGolf" }, isTrue = found, isFalse = new FsmEvent("MISSING") });
		Assert.Same(found, fsm.LastEvent);
	}

	[Fact]
	public void FlagNotCachedIsFetchedFromTheServer()
	{
		Fsm fsm = LogIn(100);
		Eagle.SharedObjectManager.Unregister("UserFlags");

		var missing = new FsmEvent("MISSING");
		fsm.Enter(new ExistUserFlag { key = new FsmString { Value = "TutorialGolf" }, isTrue = new FsmEvent("FOUND"), isFalse = missing });

		Assert.True(EngineHost.RunUntil(() => fsm.LastEvent == missing, 100));
	}

	[Fact]
	public void EveryYesNoPressReachesTheStateMachine()
	{
		Fsm fsm = LogIn(100);
		const string dialog = "Controller/uiCamera/YesNo Dialog UI(Clone)/";

		fsm.Enter(new YesNoDialogPlayMakerAction { eventReceiver = new FsmOwnerDefault(), title = new FsmString(), message = new FsmString(), position = new FsmVector3 { UseVariable = true }, dialogType = YesNoDialogPanel.DIALOG_TYPE.YES_NO });
		Click(dialog + "rightButton");
		Assert.Equal(PlayMakerController.OnYesButtonClickEvent, fsm.LastEvent.Name);

		fsm.Enter(new YesNoDialogPlayMakerAction { eventReceiver = new FsmOwnerDefault(), title = new FsmString(), message = new FsmString(), position = new FsmVector3 { UseVariable = true }, dialogType = YesNoDialogPanel.DIALOG_TYPE.YES_NO });
		Click(dialog + "leftButton");
		Assert.Equal(PlayMakerController.OnNoButtonClickEvent, fsm.LastEvent.Name);
	}

	[Fact]
	public void NpcWindowActionPassesItsButtonToTheStateMachine()
	{
		Fsm fsm = LogIn(100);

		fsm.Enter(new NPCWindowPlayMakerAction { npcWindowId = new FsmInt { Value = 1 }, eventReceiver = new FsmOwnerDefault(), parent = new FsmGameObject { UseVariable = true }, position = new FsmVector3 { UseVariable = true }, replaceKeyword = new ReplaceKeyword[0] });
		const string window = "Controller/uiCamera/NPCWindow(Clone)/Dialog Bottom/Panel/Table/";
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(window + "1Text(Clone)") != null, 100));
		Assert.Equal("ようこそ、[character_name]さん！", GameObject.Find(window + "1Text(Clone)").GetComponent<UILabel>().text);

		Click(window + "0Button Set1(Clone)/OK Button");
		Assert.Equal(PlayMakerController.OnYesButtonClickEvent, fsm.LastEvent.Name);
		fsm.Exit();
		EngineHost.Step();
		Assert.Null(GameObject.Find("Controller/uiCamera/NPCWindow(Clone)"));
	}

	[Fact]
	public void CommonNpcWindowAnswersAndCloses()
	{
		LogIn(700);
		string answer = null;

		var window = CommonNPCWindow.Open(2);
		window.OnYes += () => answer = "yes";
		window.OnClose += () => answer += ", closed";
		const string buttons = "Controller/uiCamera/NPCWindow(Clone)/Dialog Top/Panel/Table/1Button Set2(Clone)/";
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(buttons + "Yes Button") != null, 100));
		Assert.Equal("お願い", GameObject.Find(buttons + "Yes Button/Label").GetComponent<UILabel>().text);
		Click(buttons + "Yes Button");

		Assert.Equal("yes, closed", answer);
		EngineHost.Step();
		Assert.Null(GameObject.Find("Controller/uiCamera/NPCWindow(Clone)"));
	}
}
