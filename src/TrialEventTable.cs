using System;

/// <summary>
/// The trial events.
/// </summary>
public class TrialEventTable : MasterTable<TRIAL_EVENT_DATA>
{
	/// <summary>
	/// The event held now, or null.
	/// </summary>
	public static TRIAL_EVENT_DATA CurrentEvent
	{
		get
		{
			var now = DateTime.Now;
			return MasterDataManager.Instance.Get<TrialEventTable>().All().Find(e => e.StartAt <= now && now < e.EndAt);
		}
	}
}
