// Stand-in for the Noah ad plugin's handler: only logs.
using UnityEngine;

public class NoahHandler
{
	static NoahHandler instance;

	public static NoahHandler Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new NoahHandler();
			}
			return instance;
		}
	}

	public void Connect() { Debug.Log("Noah: connect"); }

	public void ShowBanner() { Debug.Log("Noah: show banner"); }

	public void CloseBanner() { Debug.Log("Noah: close banner"); }
}
