using Eagle;
using Eagle.UI;
using UnityEngine;

/// <summary>
/// Runs the tutorial across scenes; it lives for the whole session.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	static TutorialManager instance;

	public static TutorialManager Instance
	{
		get
		{
			if (instance == null)
			{
				var go = new GameObject("TutorialManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<TutorialManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// The step of the tutorial running now; None while none runs.
	/// </summary>
	public TutorialStepID TutorialStep { get; private set; } = TutorialStepID.None;

	/// <summary>
	/// Takes a player whose tutorial is not finished back to it: every step after character
	/// creation goes on from the main menu's tutorial.
	/// </summary>
	public void ReturnTutorialStep()
	{
		SceneSelector.LoadMainMenu();
	}

	/// <summary>
	/// The tutorial's state machine, on this object with the PlayMakerController that passes the
	/// tutorial windows' presses to it; null while no tutorial runs.
	/// </summary>
	public PlayMakerFSM Fsm { get; private set; }

	GameObject cover;

	/// <summary>
	/// Starts the tutorial at the step: its state machine is sent "TUTORIAL START".
	/// </summary>
	public void StartTutorial(TutorialStepID step)
	{
		TutorialStep = step;
		if (Fsm == null)
		{
			Fsm = gameObject.AddComponent<PlayMakerFSM>();
			gameObject.AddComponent<PlayMakerController>();
		}
		Fsm.SendEvent(PlayMakerController.tutorialStartEvent);
	}

	/// <summary>
	/// Shows or hides the cover over the 2D UI that keeps taps from the screen while a step plays.
	/// </summary>
	public void SetActiveCover(bool enable)
	{
		if (cover == null)
		{
			cover = UIBehaviour.LoadChildUIFromPath(UIBehaviour.Find2DUiCamera(), "Tutorial/Tutorial Cover");
		}
		cover.SetActive(enable);
	}
}
