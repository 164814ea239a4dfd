using Eagle;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The hole being played: its number, par and distance.
/// </summary>
public class HoleInformation : MonoBehaviour
{
	[SerializeField] private UILabel holeLabel;

	void ShowHoleInfo()
	{
		var holeData = SharedObjectManager.Get<CharacterHoleInfo>().GetHoleData();
		holeLabel.text = string.Format("Hole {0}  Par {1}  {2}y", holeData.hole_num, holeData.par, holeData.distance);
	}
}
