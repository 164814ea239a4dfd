/*
 * Turns a press held for 0.3 seconds into a long press. The button's normal message is turned off
 * so the release does not fire it, and the parents are asked to show the sub-menu; releasing or
 * dragging before then cancels it.
 */
using UnityEngine;

public class HeaderHomeButton : MonoBehaviour
{
	UIButtonMessage buttonMessage;
	readonly float waitTime = 0.3f;

	void Awake(){
		buttonMessage = GetComponent<UIButtonMessage>();
	}

	void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			buttonMessage.enabled = true;
			Invoke("ShowSubMenuObject", waitTime);
		}else
		{
			CancelInvoke("ShowSubMenuObject");
		}
	}

	void OnDrag(Vector2 delta){
		CancelInvoke("ShowSubMenuObject");
	}

	void ShowSubMenuObject()
	{
		buttonMessage.enabled = false;
		SendMessageUpwards("ShowSubMenu", true);
		SendMessageUpwards("ChangeReturnButtonSprite");
		GoogleAnalytics.Instance.TrackEvent ("Menu", "HeaderHomeButton", Application.loadedLevelName, 0);
	}

}
