// Placeholder until the nightmare stages come: only what NightmareResumeData names. Delete it then.
using System.Collections.Generic;

public class NightmareStageResultData
{
	public int stageCode;
	public List<HoleRecord> holeRecords;
}
