using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The title shown as a hole starts: its area, number and par.
/// </summary>
public class HoleSetStartTitle : MonoBehaviour
{
	[SerializeField] private UILabel titleLabel;

	public void SetInfo(CharacterHoleInfo holeInfo)
	{
		var holeData = holeInfo.GetHoleData();
		titleLabel.text = string.Format("エリア{0} ホール{1} PAR{2}", holeData.master_course_code, holeData.hole_num, holeData.par);
	}
}
