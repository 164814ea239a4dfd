/*
 * Shows one stage result. The failed and new-record icons follow the result flags, the achieved
 * yards are blanked when the stage failed, and the record yards are always shown with a " y"
 * suffix.
 */
using UnityEngine;

public class DriconEventStageResultScore : MonoBehaviour {
	#region Field
	[SerializeField]
	private UISprite failedIcon;
	[SerializeField]
	private UISprite newRecordIcon;
	
	[SerializeField]
	private UILabel resultYardsLabel;
	[SerializeField]
	private UILabel recordYardsLabel;
	#endregion Field

	#region Setter
	public void SetResultData(DriconEventStageResultData resultData) {
		failedIcon.enabled = resultData.IsFailed;
		newRecordIcon.enabled = resultData.IsNewRecord;
		
		resultYardsLabel.text = resultData.IsFailed ? string.Empty : resultData.resultYards + " y";
		recordYardsLabel.text = resultData.recordYards + " y";
	}
	#endregion Setter
}
