using System;

/// <summary>
/// The team events.
/// </summary>
public class TeamEventTable : MasterTable<TEAM_EVENT_DATA>
{
	/// <summary>
	/// The event held now, or null.
	/// </summary>
	public static TEAM_EVENT_DATA CurrentEvent
	{
		get
		{
			var now = DateTime.Now;
			return MasterDataManager.Instance.Get<TeamEventTable>().All().Find(e => e.StartAt <= now && now < e.EndAt);
		}
	}

	public static bool IsEventExists
	{
		get { return CurrentEvent != null; }
	}
}
