using System;

/// <summary>
/// A row of the trial event master: held from its start to its end, with the scenario that opens
/// it at home.
/// </summary>
[Serializable]
public class TRIAL_EVENT_DATA
{
	public int code;
	public string start_at;
	public string end_at;
	public string openingScenario;

	public DateTime StartAt { get { return DateTime.Parse(start_at); } }
	public DateTime EndAt { get { return DateTime.Parse(end_at); } }
}
