using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A nightmare stage as it is played: a record for each of its holes, and whether its strokes have
/// run out.
/// </summary>
public class NightmareStageResultData
{
	public int stageCode;
	public List<HoleRecord> holeRecords;
	public bool isStageFailed;

	public NightmareStageResultData(int stageCode)
	{
		this.stageCode = stageCode;
		holeRecords = NightmareStageHoleTable.GetStageHoles(stageCode).ConvertAll(hole => new HoleRecord(MasterDataManager.Instance.Get<HoleTable>().Get(hole.master_hole_code)));
	}

	/// <summary>The strokes of the holes finished so far.</summary>
	public int TotalStrokeCount
	{
		get { return holeRecords.ConvertAll(record => record.StrokeCount).Sum(); }
	}

	/// <summary>The stage is lost once its strokes are all played.</summary>
	public void CheckStageFailed(int totalStrokeCount)
	{
		isStageFailed = totalStrokeCount >= NightmareStageTable.Get(stageCode).max_stroke_count;
	}
}
