using UnityEngine;

/// <summary>
/// The developers' HUD over the golf course: it shows the camera's mode.
/// </summary>
public class GolfCourseDebugHUD : MonoBehaviour
{
	[SerializeField] private UILabel cameraModeLabel;

	public void OnCameraChanged(CameraSelector.CameraMode mode)
	{
		cameraModeLabel.text = mode.ToString();
	}
}
