// Placeholder until the nightmare stages come: only what NightmareResumeData and the golf course name. Delete it then.
using System.Collections.Generic;

public class NightmareStageResultData
{
	public int stageCode;
	public List<HoleRecord> holeRecords;
	public bool isStageFailed;

	public int TotalStrokeCount { get { throw new System.NotImplementedException(); } }

	public void CheckStageFailed(int totalStrokeCount) { throw new System.NotImplementedException(); }
}
