using UnityEngine;

/// <summary>
/// The grid over the ground that shows the shot's landing point while the player addresses the
/// ball; turning the player turns the aim, moving the landing point aims the shot there.
/// </summary>
public class HeightGridController : MonoBehaviour
{
	public GolfPlayer Player { get; set; }

	public void OnCameraChanged(CameraSelector.CameraMode mode)
	{
		gameObject.SetActive(mode == CameraSelector.CameraMode.PlayerAddress || mode == CameraSelector.CameraMode.PlayerPutting);
	}

	public void OnPlayerRotate(float degree)
	{
		Player.RotateShotAngle(degree);
	}

	/// <summary>Moves the landing point on along the aim, then chooses the club and power for it.</summary>
	public void OnLandingPointMove(float distance)
	{
		Player.EstimatedLandingPoint += Player.GolfBall.ShotRotation * Vector3.forward * distance;
		Player.UpdateShotAssist();
	}

	void LateUpdate()
	{
		if (Player != null)
		{
			transform.position = Player.EstimatedLandingPoint;
		}
	}
}
