// Stand-in for the Google Analytics plugin: events and exceptions are only logged.
using UnityEngine;

/// <summary>
/// Nothing leaves the device: Init only keeps the user id, which TrackEvent's log line then shows.
/// </summary>
public class GoogleAnalytics
{
	static GoogleAnalytics instance;

	long userId;

	public static GoogleAnalytics Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GoogleAnalytics();
			}
			return instance;
		}
	}

	public static void Init(long userId)
	{
		Instance.userId = userId;
		Debug.Log("GoogleAnalytics: init user " + userId);
	}

	public void TrackEvent(string category, string action, string label, long value = 0)
	{
		Debug.Log("GoogleAnalytics: event " + category + "/" + action + "/" + label + " " + value + " (user " + userId + ")");
	}

	public void TrackException(bool fatal, string description)
	{
		Debug.Log("GoogleAnalytics: exception" + (fatal ? " (fatal) " : " ") + description);
	}
}
