using System;

/// <summary>
/// The nightmare events, each open from its start to its end.
/// </summary>
public class NightmareEventTable : MasterTable<NIGHTMARE_EVENT_DATA>
{
	/// <summary>
	/// The event open now, or null.
	/// </summary>
	public static NIGHTMARE_EVENT_DATA CurrentEvent
	{
		get
		{
			var now = DateTime.Now;
			return MasterDataManager.Instance.Get<NightmareEventTable>().All().Find(e => e.StartAt <= now && now < e.EndAt);
		}
	}

	public static bool IsEventExists
	{
		get { return CurrentEvent != null; }
	}
}
