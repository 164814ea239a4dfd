using UnityEngine;

/// <summary>
/// A dialog with a title, a message, optional left and right buttons and a close button; the back key
/// closes it as the close button.
/// </summary>
public class CloseDialog : MonoBehaviour
{
	[SerializeField] UILabel titleLabel;
	[SerializeField] UILabel messageLabel;
	[SerializeField] GameObject leftButton;
	[SerializeField] GameObject rightButton;
	[SerializeField] GameObject closeButton;

	public string Title { set { titleLabel.text = value; } }
	public string Message { set { messageLabel.text = value; } }

	void Awake()
	{
		UIEventListener.Get(closeButton).onClick = go => Destroy(gameObject);
	}

	void OnAndroidBackButton(AndroidBackListener listener)
	{
		listener.EventReceived = true;
		Destroy(gameObject);
	}

	public void EnableLeftButton(bool enable)
	{
		leftButton.SetActive(enable);
	}

	public void EnableRightButton(bool enable)
	{
		rightButton.SetActive(enable);
	}
}
