using UnityEngine;

/// <summary>
/// The skill's cut-in over the screen: its name, for a moment.
/// </summary>
public class SkillCutInUI : MonoBehaviour
{
	const float showSeconds = 2f;

	[SerializeField] private UILabel skillNameLabel;

	public void SetInfo(SkillInfo skill)
	{
		skillNameLabel.text = skill.Data.name;
		Destroy(gameObject, showSeconds);
	}
}
