using UnityEngine;

/// <summary>
/// Shows the player's gacha points each time it appears.
/// </summary>
public class GachaPointsPanel : MonoBehaviour
{
	[SerializeField]
	private UILabel gachaPointsLabel;

	private void OnEnable()
	{
		gachaPointsLabel.text = WebAPIManager.GetInstance().UserInfo.GachaPoints.ToString();
	}
}
