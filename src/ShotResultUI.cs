using UnityEngine;

/// <summary>
/// The last shot's distance and the play points of the hole so far.
/// </summary>
public class ShotResultUI : MonoBehaviour
{
	[SerializeField] private UILabel shotDistanceLabel;
	[SerializeField] private UILabel playPointLabel;

	void SetShotResult(ShotRecord record)
	{
		shotDistanceLabel.text = Mathf.RoundToInt(Eagle.Extensions.MeterToYard(record.ShotDistance)) + "y";
	}

	void UpdatePlayPointGainLabel()
	{
		playPointLabel.text = GolfEngine.Scorerer.GetHoleRecord().GetPlayPoints() + "PP";
	}
}
