// The tutorial's graph, as the engine would load it with the tutorial's FSM: from "TUTORIAL START", or home's tutorial start, to home with the tutorial done.
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

namespace Example
{
	public static class TutorialGraph
	{
		/// <summary>
		/// The hook for PlayMakerFSM.LoadGraph. The new character's step is saved and home loads;
		/// home's tutorial start welcomes the player by the name that home hands over; its OK saves
		/// the last step and loads home again, which then runs as for any player. A player who left the
		/// tutorial before its end is welcomed as home starts it.
		/// </summary>
		public static void Load(PlayMakerFSM fsm)
		{
			FsmVariables variables = fsm.FsmVariables;
			var created = new FsmState(
				new SaveTutorialPlayMakerAction { step = TutorialStepID.CharacterCreate, isLocal = false },
				new SceneSelectorAction { sceneName = SceneSelectorAction.SceneName.MainMenu });
			var welcome = new FsmState(new NPCWindowPlayMakerAction
			{
				npcWindowId = new FsmInt { Value = 1 },
				eventReceiver = new FsmOwnerDefault(),
				parent = variables.GetFsmGameObject("ui2dCamera"),
				position = new FsmVector3 { UseVariable = true },
				replaceKeyword = new[] { new ReplaceKeyword { key = "[character_name]", value = variables.GetFsmString("CharacterName") } },
			});
			var done = new FsmState(
				new SaveTutorialPlayMakerAction { step = TutorialStepID.GolfPlayTips, isLocal = false },
				new SceneSelectorAction { sceneName = SceneSelectorAction.SceneName.MainMenu });
			var start = new FsmState();
			start.Transitions[PlayMakerController.tutorialStartEvent] = created;
			created.Transitions["MAIN MENU TUTORIAL START"] = welcome;
			start.Transitions["MAIN MENU TUTORIAL START"] = welcome;
			welcome.Transitions[PlayMakerController.OnYesButtonClickEvent] = done;
			fsm.Fsm.Enter(start);
		}
	}
}
