/// <summary>
/// A row of the nightmare stage hole master: a hole of a stage, in the stage's order.
/// </summary>
[System.Serializable]
public class NIGHTMARE_STAGE_HOLE_DATA
{
	public int code;
	public int master_nightmare_stage_code;
	public int hole_number;
	public int master_hole_code;

	/// <summary>The hole whose progress was saved, to be played on from there.</summary>
	public bool IsResumeHole
	{
		get
		{
			var progress = NightmareResumeData.GetHoleProgressData();
			return progress != null && progress.stageCode == master_nightmare_stage_code && progress.holeNumber == hole_number;
		}
	}

	public bool IsLastHole
	{
		get { return hole_number == NightmareStageHoleTable.GetStageHoles(master_nightmare_stage_code).Count; }
	}
}
