using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eagle.UI;
using UnityEngine;

/// <summary>
/// Hands the Android back key to the objects that handle it until one marks EventReceived: first
/// those that appeared (were made or made active) last, as a window opened over a screen, and of
/// those that appeared in one frame the last made first, as a page opened with its screen. The team
/// chat, whose handler toggles it, counts only while open, as appearing when it opened: an open chat
/// takes the key from the screen under it, a closed one never gets it. An open sub-menu or mini
/// profile counts for the object it opened under (the header, home's HUD), so one opened over the chat
/// closes first. An object whose collider is off (a tile under another tile's dialog) is passed over.
/// </summary>
public class AndroidBackListener : MonoBehaviour
{
	static AndroidBackListener instance;

	public bool EventReceived;

	// The frame in which each active object was first seen active (an open chat, seen open).
	Dictionary<GameObject, int> appeared = new Dictionary<GameObject, int>();

	// The team chat keeps to itself whether it is open.
	static readonly FieldInfo chatOpen = typeof(GuildChatUI).GetField("open", BindingFlags.Instance | BindingFlags.NonPublic);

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
		var closedChats = FindObjectsOfType<GuildChatUI>().Where(chat => !(bool)chatOpen.GetValue(chat)).Select(chat => chat.gameObject);
		var objects = FindObjectsOfType<GameObject>().Except(closedChats).ToArray();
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
		// A sub-menu or the mini profile opens under the object that closes it, a screen's handler there
		// from its load: while open, it lets its parent count as appearing when it opened.
		var rank = new Dictionary<GameObject, int>(appeared);
		foreach (var window in FindObjectsOfType<SubMenuUI>().Concat<Component>(FindObjectsOfType<SubMenuButton>()).Concat(FindObjectsOfType<MiniProfileWindow>()))
		{
			var parent = window.transform.parent.gameObject;
			rank[parent] = Mathf.Max(rank[parent], appeared[window.gameObject]);
		}
		// A stable sort: the objects of one frame, the last made first.
		var order = objects.Reverse().OrderByDescending(go => rank[go]).ToArray();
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
