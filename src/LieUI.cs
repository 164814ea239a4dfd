using UnityEngine;

/// <summary>
/// The ball's lie: its ground, the share of the power it keeps there, and the ground's tilt.
/// </summary>
public class LieUI : MonoBehaviour
{
	[SerializeField] private UILabel groundLabel;
	[SerializeField] private UILabel tiltLabel;

	void UpdateGroundStatus(GolfPlayer player)
	{
		groundLabel.text = player.GolfBall.GroundType + " " + Mathf.RoundToInt(GolfEngine.GroundEffect.Of(player).PowerRate * 100) + "%";
	}

	void SetGroundTilt(Quaternion tilt)
	{
		tiltLabel.text = tilt.eulerAngles.ToString();
	}
}
