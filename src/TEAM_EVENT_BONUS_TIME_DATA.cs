using System;

/// <summary>
/// A bonus time of a team event, from its start to its end.
/// </summary>
[Serializable]
public class TEAM_EVENT_BONUS_TIME_DATA
{
	public int master_team_event_code;
	public string start_at;
	public string end_at;

	public DateTime StartAt { get { return DateTime.Parse(start_at); } }
	public DateTime EndAt { get { return DateTime.Parse(end_at); } }
}
