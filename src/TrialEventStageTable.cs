using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The stages of the trial events' rounds.
/// </summary>
public class TrialEventStageTable : MasterTable<TRIAL_EVENT_STAGE_DATA>
{
	static List<TRIAL_EVENT_STAGE_DATA> Rows(int trialEventCode)
	{
		return MasterDataManager.Instance.Get<TrialEventStageTable>().rows.FindAll(row => row.trial_event_code == trialEventCode);
	}

	/// <summary>The number of the last stage of a round, the boss's.</summary>
	public static int GetMaxStageNumber(int trialEventCode)
	{
		return Rows(trialEventCode).Max(row => row.stage_number);
	}

	/// <summary>The round's stages in their order.</summary>
	public static IEnumerable<TRIAL_EVENT_STAGE_DATA> GetRoundStageDataList(int trialEventCode, int round)
	{
		return Rows(trialEventCode).Where(row => row.round == round).OrderBy(row => row.stage_number);
	}
}
