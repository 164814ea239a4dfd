/// <summary>
/// The rewards of the team events.
/// </summary>
public class TeamEventRewardTable : MasterTable<TEAM_EVENT_REWARD_DATA>
{
}
