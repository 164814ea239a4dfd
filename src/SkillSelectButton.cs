using UnityEngine;

/// <summary>
/// The skill chosen for the shot, greyed when the player cannot use it; a tap opens the skill table.
/// </summary>
public class SkillSelectButton : MonoBehaviour
{
	[SerializeField] private UILabel skillLabel;

	public void SetSkill(SkillInfo skill, GolfPlayer player)
	{
		skillLabel.text = skill.IsEmpty ? "" : skill.Data.name;
		skillLabel.color = skill.IsEmpty || player.CanUseSkill(skill) ? Color.white : Color.gray;
	}

	void OnClick()
	{
		SendMessageUpwards("ShowSkillTable");
	}
}
