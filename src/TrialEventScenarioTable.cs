/// <summary>
/// The trial events' stage scenarios.
/// </summary>
public class TrialEventScenarioTable : MasterTable<TRIAL_EVENT_SCENARIO_DATA>
{
	/// <summary>
	/// The scenarios of the event's stage, or null.
	/// </summary>
	public static TRIAL_EVENT_SCENARIO_DATA GetStageData(int trialEventCode, int round, int stageNumber)
	{
		return MasterDataManager.Instance.Get<TrialEventScenarioTable>().All().Find(
			row => row.trial_event_code == trialEventCode && row.round == round && row.stage_number == stageNumber);
	}

	public static readonly string DefaultKeyFailedScore = "Score";
	public static readonly string DefaultKeyFailedPP = "PP";
	public static readonly string DefaultKeyFailedRing = "Ring";
	public static readonly string DefaultKeyFailedTime = "Time";
	public static readonly string DefaultKeyFailedBattle = "Battle";

	/// <summary>
	/// The event's own scenario for a stage failed in the given state (the failed conditions' keys
	/// joined, e.g. "ScoreTime"), for a stage that names none.
	/// </summary>
	public static string GetDefaultFailedScenario(int trialEventCode, string state)
	{
		return string.Format("TrialEvent{0}_Failed{1}", trialEventCode, state);
	}
}
