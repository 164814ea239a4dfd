using System;

/// <summary>
/// A row of the team event master: held from its start to its end.
/// </summary>
[Serializable]
public class TEAM_EVENT_DATA
{
	public int code;
	public string start_at;
	public string end_at;
	public string banner_image;

	public DateTime StartAt { get { return DateTime.Parse(start_at); } }
	public DateTime EndAt { get { return DateTime.Parse(end_at); } }
	public string EventBanner { get { return banner_image; } }

	/// <summary>The course whose holes count for the event now.</summary>
	public int target_course_code;

	public int CurrentTargetCourseCode { get { return target_course_code; } }
}
