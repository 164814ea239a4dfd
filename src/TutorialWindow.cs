using Eagle.UI;
using UnityEngine;

/// <summary>
/// The tutorial's message window over the 2D UI: the text of a text key and, when asked, an OK button
/// that sends OnYesButtonClick to the event receiver.
/// </summary>
public class TutorialWindow : MonoBehaviour
{
	[SerializeField] UILabel messageLabel;
	[SerializeField] UIButtonMessage okButton;

	public static TutorialWindow Open(string messageKey, GameObject eventReceiver, bool isButton)
	{
		var window = UIBehaviour.LoadChildUIFromPath(UIBehaviour.Find2DUiCamera(), "Tutorial/Tutorial Window").GetComponent<TutorialWindow>();
		window.messageLabel.text = TextManager.GetString(messageKey);
		window.okButton.target = eventReceiver;
		window.okButton.functionName = "OnYesButtonClick";
		window.okButton.gameObject.SetActive(isButton);
		return window;
	}

	public void Close()
	{
		NGUITools.Destroy(gameObject);
	}
}
