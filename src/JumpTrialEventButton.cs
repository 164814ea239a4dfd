/*
 * Button that opens the trial event scene. It greys its widgets and swaps the in-session and
 * overtime objects depending on whether a trial event is current.
 */
using UnityEngine;
using System.Collections.Generic;
using Eagle;

public class JumpTrialEventButton : MonoBehaviour
{
	[SerializeField]
	private List<UIWidget> grayoutWidgets;

	[SerializeField]
	private GameObject overtimeObject;

	[SerializeField]
	private GameObject inSessionObject;
	
	private void OnClick()
	{
		if (TrialEventTable.CurrentEvent != null)
		{
			SceneSelector.LoadTrialEvent();
		}
	}

	/// <summary>
	/// The event state is read once each time the button is enabled, not every frame.
	/// </summary>
	private void OnEnable()
	{
		bool inSession = (TrialEventTable.CurrentEvent != null);
		foreach (var widget in this.grayoutWidgets)
		{
			widget.color = inSession ? Color.white : Color.gray;
		}

		if (this.overtimeObject)
		{
			this.overtimeObject.SetActive(!inSession);
		}

		if (this.inSessionObject)
		{
			this.inSessionObject.SetActive(inSession);
		}
	}

}
