using UnityEngine;

/// <summary>
/// The label over a nice shot or an automatic putt, for a moment.
/// </summary>
public class ShotTypeLabel : MonoBehaviour
{
	const float showSeconds = 1.5f;

	[SerializeField] private UILabel shotTypeLabel;

	void OnNiceShot()
	{
		Show("Nice Shot!");
	}

	void OnAutoPut()
	{
		Show("Auto Put");
	}

	void Show(string text)
	{
		shotTypeLabel.text = text;
		CancelInvoke("Finish");
		Invoke("Finish", showSeconds);
	}

	void Finish()
	{
		SendMessageUpwards("OnShotTypeLabelFinished");
	}
}
