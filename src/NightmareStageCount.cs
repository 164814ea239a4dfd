using UnityEngine;

/// <summary>
/// The nightmare stage's hole on the golf course: which of its holes this is.
/// </summary>
public class NightmareStageCount : MonoBehaviour
{
	[SerializeField] private UILabel holeCountLabel;

	public void SetStageInfo(NIGHTMARE_STAGE_HOLE_DATA holeData)
	{
		holeCountLabel.text = holeData.hole_number + "/" + NightmareStageHoleTable.GetStageHoles(holeData.master_nightmare_stage_code).Count;
	}
}
