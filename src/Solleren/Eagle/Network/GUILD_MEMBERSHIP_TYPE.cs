/*
 * A member's role in a guild, numbered from 1, so 0 matches none.
 */
namespace Solleren.Eagle.Network
{
	// ==============================================
	//		ギルド内の役職
	// ==============================================
	public enum GUILD_MEMBERSHIP_TYPE
	{
		MASTER    = 1,		// マスター
		SUBMASTER = 2,		// サブマスター
		GENERAL   = 3,		// 一般
	}
}
