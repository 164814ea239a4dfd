using Eagle.UI;
using UnityEngine;

/// <summary>
/// Hands the Android back key to the objects that handle it, the oldest first, until one marks
/// EventReceived: the header, loaded before the team chat, passes it to the scene, and the chat,
/// whose handler claims it even while closed, does not take it from them.
/// </summary>
public class AndroidBackListener : MonoBehaviour
{
	static AndroidBackListener instance;

	public bool EventReceived;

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
		if (!Input.GetKeyDown(KeyCode.Escape))
		{
			return;
		}
		EventReceived = false;
		var objects = FindObjectsOfType<GameObject>();
		for (int i = 0; i < objects.Length && !EventReceived; i++)
		{
			objects[i].SendMessage("OnAndroidBackButton", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
