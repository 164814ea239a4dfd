using System;

/// <summary>
/// The events, each shown from its announcement until it expires.
/// </summary>
public class EventTable : MasterTable<EVENT_DATA>
{
	/// <summary>
	/// The event between its announcement and its expiry now, or null.
	/// </summary>
	public static EVENT_DATA CurrentEvent
	{
		get
		{
			var now = DateTime.Now;
			return MasterDataManager.Instance.Get<EventTable>().All().Find(e => e.EventAnnounceAt <= now && now < e.EventExpireAt);
		}
	}

	public static bool IsEventExists
	{
		get { return CurrentEvent != null; }
	}
}
