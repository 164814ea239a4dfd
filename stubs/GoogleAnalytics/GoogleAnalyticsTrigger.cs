// Stand-in for the Google Analytics plugin's trigger component: a click on its object tracks its event.
using UnityEngine;

public class GoogleAnalyticsTrigger : MonoBehaviour
{
	public string Category;
	public string Action;
	public string Label;

	void OnClick()
	{
		GoogleAnalytics.Instance.TrackEvent(Category, Action, Label);
	}
}
