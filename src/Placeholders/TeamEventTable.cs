// Placeholder until the team event brings its table: only what the hole select names. Delete it then.
public static class TeamEventTable
{
	/// <summary>No team event runs until the team event's table is in.</summary>
	public static TEAM_EVENT_DATA CurrentEvent
	{
		get { return null; }
	}
}

public class TEAM_EVENT_DATA
{
	public int CurrentTargetCourseCode;
}
