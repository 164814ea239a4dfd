using System;
using UnityEngine;

/// <summary>
/// The player's skills, a button each (greyed when it cannot be used): a tap shows its cost and
/// uses it; Close goes back without one.
/// </summary>
public class SkillTableUI : MonoBehaviour
{
	public event Action<SkillInfo> onChangeSkillSelect;

	void ShowSkillTable(GolfPlayer player)
	{
		var buttons = TableButtons.Clear(transform);
		TableButtons.Add(buttons, "Close", true, () => SendMessageUpwards("CloseSkillTable"));
		foreach (var skill in player.UseableSkillList)
		{
			var chosen = skill;
			TableButtons.Add(buttons, skill.Data.name, player.CanUseSkill(skill), () => {
				if (onChangeSkillSelect != null)
				{
					onChangeSkillSelect(chosen);
				}
				GameObject.Find("Controller").GetComponent<GolfCourseController>().SelectUseSkill(chosen);
			});
		}
	}
}
