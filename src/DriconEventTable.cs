using System;

/// <summary>
/// The distance challenge's events, each shown from its announcement until it expires.
/// </summary>
public class DriconEventTable : MasterTable<DRICON_EVENT_DATA>
{
	/// <summary>
	/// The event between its announcement and its expiry now, or null.
	/// </summary>
	public static DRICON_EVENT_DATA CurrentEvent
	{
		get
		{
			var now = DateTime.Now;
			return MasterDataManager.Instance.Get<DriconEventTable>().All().Find(e => e.EventAnnounceAt <= now && now < e.EventExpireAt);
		}
	}
}
