/*
 * Shows the section's points and player count from the TeamScore of the TeamEventHUD ancestor
 * found in Awake; the labels change only when UpdateInfo is called.
 */
using UnityEngine;

public class TeamEventSectionInfoView : MonoBehaviour
{
	[SerializeField]
	private UILabel sectionPpLabel;

	[SerializeField]
	private UILabel sectionPlayerCountLabel;

	private TeamEventHUD parent;

	private void Awake()
	{
		this.parent = NGUITools.FindInParents<TeamEventHUD>(this.gameObject);
	}

	public void UpdateInfo()
	{
		this.sectionPpLabel.text = this.parent.TeamScore.SectionPp.ToString();
		this.sectionPlayerCountLabel.text = this.parent.TeamScore.SectionPlayer.ToString();
	}

}
