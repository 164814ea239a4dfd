using System.Collections.Generic;
using System.Linq;
using Eagle.UI;
using UnityEngine;

/// <summary>
/// Hands the Android back key to the objects that handle it until one marks EventReceived: first
/// those that appeared (were made or made active) last, as a window opened over a screen; of those
/// that appeared in one frame, the oldest first, so the header, loaded before the team chat, passes
/// it to the scene, and the chat, whose handler claims it even while closed, does not take it from
/// them. An object whose collider is off (a tile under another tile's dialog) is passed over.
/// </summary>
public class AndroidBackListener : MonoBehaviour
{
	static AndroidBackListener instance;

	public bool EventReceived;

	// The frame in which each active object was first seen active.
	Dictionary<GameObject, int> appeared = new Dictionary<GameObject, int>();

	public static void Create()
	{
		if (instance != null)
		{
			return;
		}
		var go = new GameObject("AndroidBackListener");
		DontDestroyOnLoad(go);
		instance = go.AddComponent<AndroidBackListener>();
	}

	public static void ApplicationQuitDialog()
	{
		var dialog = YesNoDialogPanel.CreateDialog(UIBehaviour.Find2DUiCamera(false), TextManager.GetString("APPLICATION_QUIT_MESSAGE"), TextManager.GetString("APPLICATION_QUIT_TITLE"), YesNoDialogPanel.DIALOG_TYPE.YES_NO);
		dialog.onYesClick += Application.Quit;
	}

	void Update()
	{
		var objects = FindObjectsOfType<GameObject>();
		var seen = new Dictionary<GameObject, int>();
		foreach (var go in objects)
		{
			int frame;
			seen[go] = appeared.TryGetValue(go, out frame) ? frame : Time.frameCount;
		}
		appeared = seen;
		if (!Input.GetKeyDown(KeyCode.Escape))
		{
			return;
		}
		EventReceived = false;
		// A stable sort: the objects of one frame keep their creation order.
		var order = objects.OrderByDescending(go => appeared[go]).ToArray();
		for (int i = 0; i < order.Length && !EventReceived; i++)
		{
			var collider = order[i].GetComponent<Collider>();
			if (collider != null && !collider.enabled)
			{
				continue;
			}
			order[i].SendMessage("OnAndroidBackButton", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
