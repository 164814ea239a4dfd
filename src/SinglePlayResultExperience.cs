using UnityEngine;

/// <summary>
/// The experience screen of a result: the level before and after the play, and the experience now.
/// </summary>
public class SinglePlayResultExperience : MonoBehaviour
{
	[SerializeField] private UILabel levelLabel;
	[SerializeField] private UILabel experienceLabel;

	public SinglePlayResultBeforeInformation BeforeInfo { get; set; }

	void Start()
	{
		var character = WebAPIManager.GetInstance().CharacterInfo;
		levelLabel.text = character.Level > BeforeInfo.Level ? BeforeInfo.Level + " > " + character.Level : character.Level.ToString();
		experienceLabel.text = character.Experience.ToString();
	}
}
