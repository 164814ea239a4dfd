/// <summary>
/// A row of the trial event scenario master: the scenarios of one stage of an event's round.
/// </summary>
[System.Serializable]
public class TRIAL_EVENT_SCENARIO_DATA
{
	public int trial_event_code;
	public int round;
	public int stage_number;
	public string openingScenario;
	public string warmupScenario;
	public string retryScenario;
	public string clearScenario;
	public string failedScenario;
}
