using UnityEngine;

/// <summary>
/// The hole's map, from the course bundle, shown while the player addresses the ball, with the
/// ball's distance to the cup.
/// </summary>
public class HoleMiniMap : MonoBehaviour
{
	[SerializeField] private UILabel remainLabel;

	public GolfPlayer Player { get; set; }

	public void OnCameraChanged(CameraSelector.CameraMode mode)
	{
		bool show = mode == CameraSelector.CameraMode.PlayerAddress;
		gameObject.SetActive(show);
		if (show && Player != null)
		{
			remainLabel.text = Mathf.RoundToInt(Eagle.Extensions.MeterToYard(Player.GolfBall.RemainDistance)) + "y";
		}
	}
}
