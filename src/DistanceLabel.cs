using UnityEngine;

/// <summary>
/// How far the ball has gone from where it was played, in yards.
/// </summary>
public class DistanceLabel : MonoBehaviour
{
	[SerializeField] private UILabel distanceLabel;

	public GolfPlayer Player { get; set; }

	void Update()
	{
		if (Player != null)
		{
			distanceLabel.text = Mathf.RoundToInt(Eagle.Extensions.MeterToYard(Player.GolfBall.ShotDistance)) + "y";
		}
	}
}
