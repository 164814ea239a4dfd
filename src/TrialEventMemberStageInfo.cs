/*
 * One member's trial event stage: rank, boss flag, character and stage log.
 */
using Solleren.Eagle.Network;

public class TrialEventMemberStageInfo
{
	public int rank;

	public bool boss;

	public CharacterInfo characterInfo;

	public CharacterTrialEventStageLogInfo stageLogInfo;
}
