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
}
