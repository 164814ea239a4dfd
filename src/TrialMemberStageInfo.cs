/// <summary>
/// A team member's stage progress as the trial map places it: the member and the stage it is on.
/// </summary>
public class TrialMemberStageInfo : TrialEventMemberStageInfo
{
	public int stageNumber
	{
		get { return stageLogInfo.TrialEventStageNumber; }
	}
}
