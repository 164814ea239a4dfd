using UnityEngine;

/// <summary>
/// The lie's information by the ball: it tells an approach shot, whose power is aimed at the cup.
/// </summary>
public class LandInfoUI : MonoBehaviour
{
	[SerializeField] private GameObject approachMode;

	private HeightGridController heightGrid;

	public void SetHeightGridController(HeightGridController heightGrid)
	{
		this.heightGrid = heightGrid;
	}

	public void SetApproachMode(GolfPlayer player)
	{
		approachMode.SetActive(GolfEngine.IsApproachShot(player.GolfBall));
	}
}
