namespace Solleren.Eagle.Network
{
	/// <summary>What a ranking ranks.</summary>
	public enum RANKING_TYPE
	{
		TEAM_EVENT,		// 対抗戦のスコア
	}
}
