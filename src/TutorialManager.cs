using System;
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
	/// Takes a player whose tutorial is not finished back to it: the tutorial's FSM is added at the
	/// saved step and goes on from the main menu's tutorial.
	/// </summary>
	public void ReturnTutorialStep()
	{
		AddFsm((TutorialStepID)WebAPIManager.GetInstance().UserInfo.TutorialStep);
		SceneSelector.LoadMainMenu();
	}

	/// <summary>
	/// The running tutorial's FSM; null while none runs.
	/// </summary>
	public PlayMakerFSM Fsm { get; private set; }

	Transform coverParent;

	/// <summary>
	/// Sets up the tutorial of the scene for the player's step, then calls back. The tutorials'
	/// graphs are PlayMaker data, not the game's code: the FSM that StartTutorial added runs them.
	/// A player whose tutorial is done has none: that FSM goes, and the scene runs as for any player.
	/// </summary>
	public void SetUpTutorial(Action onSetUp)
	{
		if (Fsm != null && IsTutorialAchieved())
		{
			Destroy(GetComponent<PlayMakerController>());
			Destroy(Fsm);
			Fsm = null;
			TutorialStep = TutorialStepID.None;
		}
		if (onSetUp != null)
		{
			onSetUp();
		}
	}

	/// <summary>
	/// The tutorial's cover, which keeps touches to the tutorial's target, goes under this parent.
	/// </summary>
	public void AttachCover(Transform parent)
	{
		coverParent = parent;
	}

	/// <summary>
	/// Sends the event to the running tutorial; logEvent logs it.
	/// </summary>
	public void SendEvent(string eventName, bool logEvent = true)
	{
		if (Fsm == null)
		{
			return;
		}
		if (logEvent)
		{
			Debug.Log("[TUTORIAL] " + eventName);
		}
		Fsm.SendEvent(eventName);
	}

	/// <summary>
	/// Whether the player has passed the step; with no step, the whole tutorial.
	/// </summary>
	public bool IsTutorialAchieved(TutorialStepID step = TutorialStepID.GolfPlayTips)
	{
		return WebAPIManager.GetInstance().UserInfo.TutorialStep >= (int)step;
	}

	GameObject cover;

	/// <summary>
	/// Starts the tutorial at the step: its FSM goes on this object with the PlayMakerController
	/// that passes the tutorial windows' presses to it, and is sent "TUTORIAL START".
	/// </summary>
	public void StartTutorial(TutorialStepID step)
	{
		AddFsm(step);
		Fsm.SendEvent(PlayMakerController.tutorialStartEvent);
	}

	void AddFsm(TutorialStepID step)
	{
		TutorialStep = step;
		if (Fsm == null)
		{
			Fsm = gameObject.AddComponent<PlayMakerFSM>();
			gameObject.AddComponent<PlayMakerController>();
		}
	}

	/// <summary>
	/// Shows or hides the cover, made on first use under the parent that AttachCover gave, else
	/// under the 2D UI camera.
	/// </summary>
	public void SetActiveCover(bool enable)
	{
		if (cover == null)
		{
			cover = UIBehaviour.LoadChildUIFromPath(coverParent != null ? coverParent : UIBehaviour.Find2DUiCamera(), "Tutorial/Tutorial Cover");
		}
		cover.SetActive(enable);
	}
}
