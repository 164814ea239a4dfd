/*
 * Ways a gacha draw is paid for. Values start at 1, so 0 matches no member.
 */
namespace Solleren.Eagle.Network
{
	// ==============================================
	//		ガチャの支払い
	// ==============================================
	public enum GACHA_COST_TYPE
	{
		FREE       = 1,		// ガチャポイント
		CP         = 2,
		TICKET     = 3,		// ガチャチケット
		BOX_TICKET = 4,		// BOXガチャチケット
	}
}
