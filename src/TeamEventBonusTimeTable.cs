/// <summary>
/// The bonus times of the team events.
/// </summary>
public class TeamEventBonusTimeTable : MasterTable<TEAM_EVENT_BONUS_TIME_DATA>
{
}
