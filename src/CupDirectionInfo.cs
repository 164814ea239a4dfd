using UnityEngine;

/// <summary>
/// The cup from the ball: its distance in yards and how much higher or lower it is, in metres.
/// </summary>
public class CupDirectionInfo : MonoBehaviour
{
	[SerializeField] private UILabel distanceLabel;
	[SerializeField] private UILabel heightLabel;

	public GolfPlayer Player { get; set; }

	void UpdateDistance(float remainDistance)
	{
		distanceLabel.text = Mathf.RoundToInt(Eagle.Extensions.MeterToYard(remainDistance)) + "y";
	}

	/// <summary>The ball's position, then the cup's.</summary>
	void UpdateCupHeight(Vector3[] positions)
	{
		heightLabel.text = (positions[1].y - positions[0].y).ToString("F1") + "m";
	}
}
