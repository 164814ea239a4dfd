namespace Solleren.Eagle.Network
{
	/// <summary>Whom a ranking ranks together.</summary>
	public enum RANKING_GROUP_TYPE
	{
		WITHIN_TEAM,	// チーム内
	}
}
