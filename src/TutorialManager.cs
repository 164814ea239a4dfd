using Eagle;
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
	/// The FSM of the tutorial step running in this scene; null while none runs.
	/// </summary>
	public PlayMakerFSM Fsm { get; private set; }

	/// <summary>
	/// Starts the scene's part of the running step from its FSM prefab; with no step running there
	/// is nothing to start.
	/// </summary>
	public void SetUpTutorial(GameObject fsmPrefab)
	{
		Fsm = null;
		if (TutorialStep == TutorialStepID.None || fsmPrefab == null)
		{
			return;
		}
		Fsm = ((GameObject)Instantiate(fsmPrefab)).GetComponent<PlayMakerFSM>();
	}

	/// <summary>
	/// Puts the tutorial's cover, which takes the touches the step does not allow, over the UI.
	/// </summary>
	public void AttachCover(Transform uiCamera)
	{
		if (Fsm != null)
		{
			Eagle.UI.UIBehaviour.LoadChildUIFromPath(uiCamera, "UIs/Tutorial/Tutorial Cover");
		}
	}

	/// <summary>
	/// Sends the event to the running step's FSM, if any.
	/// </summary>
	public void SendEvent(string eventName, bool isLog = true)
	{
		if (Fsm != null)
		{
			Fsm.SendEvent(eventName);
		}
	}

	/// <summary>
	/// Whether the player's tutorial has passed the step; by default, its solo golf steps.
	/// </summary>
	public bool IsTutorialAchieved(TutorialStepID step = TutorialStepID.Review)
	{
		return WebAPIManager.GetInstance().UserInfo.TutorialStep >= (int)step;
	}
}
