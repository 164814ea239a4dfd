using System;
using Eagle.UI;
using UnityEngine;

/// <summary>
/// A dialog with a title, a message and a yes (right) button, plus a no (left) button for YES_NO.
/// A press runs its handlers, then closes the dialog; the back key presses the no button, or the
/// only one.
/// </summary>
public class YesNoDialogPanel : MonoBehaviour
{
	public enum DIALOG_TYPE
	{
		YES_ONLY,
		YES_NO,
	}

	[SerializeField] UILabel titleLabel;
	[SerializeField] UILabel messageLabel;
	[SerializeField] GameObject rightButton;
	[SerializeField] UILabel rightButtonLabel;
	[SerializeField] GameObject leftButton;
	[SerializeField] UILabel leftButtonLabel;

	public event Action onYesClick;
	public event Action onNoClick;

	public string RightButtonText { set { rightButtonLabel.text = value; } }
	public string LeftButtonText { set { leftButtonLabel.text = value; } }

	public static YesNoDialogPanel CreateDialog(Transform parent, string message, string title, DIALOG_TYPE type)
	{
		var dialog = UIBehaviour.LoadChildUIFromPath(parent, "UIs/Shareds/YesNo Dialog UI").GetComponent<YesNoDialogPanel>();
		dialog.titleLabel.text = title;
		dialog.messageLabel.text = message;
		dialog.leftButton.SetActive(type == DIALOG_TYPE.YES_NO);
		return dialog;
	}

	void Awake()
	{
		UIEventListener.Get(rightButton).onClick = go => Answer(onYesClick);
		UIEventListener.Get(leftButton).onClick = go => Answer(onNoClick);
	}

	void OnAndroidBackButton(AndroidBackListener listener)
	{
		listener.EventReceived = true;
		Answer(leftButton.activeSelf ? onNoClick : onYesClick);
	}

	void Answer(Action handler)
	{
		if (handler != null)
		{
			handler();
		}
		if (IsDestroyOnButoonClick)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>Opens a dialog under the 2D UI camera; a button without a handler only closes it.</summary>
	public static YesNoDialogPanel Open(string title, string message, Action onYes = null, Action onNo = null, DIALOG_TYPE type = DIALOG_TYPE.YES_NO)
	{
		var dialog = CreateDialog(UIBehaviour.Find2DUiCamera(), message, title, type);
		dialog.onYesClick += onYes;
		dialog.onNoClick += onNo;
		return dialog;
	}

	public DIALOG_TYPE Type
	{
		set { leftButton.SetActive(value == DIALOG_TYPE.YES_NO); }
	}

	/// <summary>A press closes the dialog unless this is set false.</summary>
	public bool IsDestroyOnButoonClick = true;
}
