using UnityEngine;

/// <summary>
/// The CharacterSelect scene's controller: told by CharacterSelect when the new character is
/// created, it starts the tutorial at its first step.
/// </summary>
public class CharacterSelectController : MonoBehaviour
{
	private void SendCharacterCreatedEvent()
	{
		TutorialManager.Instance.StartTutorial(TutorialStepID.CharacterCreate);
	}
}
