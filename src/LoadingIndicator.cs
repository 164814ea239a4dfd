using Eagle.UI;
using UnityEngine;

/// <summary>
/// The one loading indicator over the 2D UI: Create makes it hidden with its message, Show and
/// Hide switch it.
/// </summary>
public class LoadingIndicator : MonoBehaviour
{
	static LoadingIndicator instance;

	[SerializeField] UILabel messageLabel;

	public static void Create(string message)
	{
		if (instance == null)
		{
			instance = UIBehaviour.LoadChildUIFromPath(UIBehaviour.Find2DUiCamera(false), "UIs/Shareds/Loading Indicator").GetComponent<LoadingIndicator>();
		}
		instance.messageLabel.text = message;
		instance.gameObject.SetActive(false);
	}

	public static void Show()
	{
		if (instance != null)
		{
			instance.gameObject.SetActive(true);
		}
	}

	public static void Hide()
	{
		if (instance != null)
		{
			instance.gameObject.SetActive(false);
		}
	}
}
