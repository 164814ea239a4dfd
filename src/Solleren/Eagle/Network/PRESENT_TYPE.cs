/*
 * Kinds of present or reward, numbered 1 to 10 with no gaps. 0, the default of an unset field,
 * matches none.
 */
namespace Solleren.Eagle.Network
{
	// ==============================================
	//		プレゼント・報酬の種類
	// ==============================================
	public enum PRESENT_TYPE
	{
		EQUIPMENT        = 1,
		CONSUMABLE       = 2,
		GOLD             = 3,
		CP               = 4,
		GACHA_POINT      = 5,
		GACHA_TICKET     = 6,
		BOX_GACHA_TICKET = 7,
		EP               = 8,
		RARE_EP          = 9,
		NIGHTMARE_KEY    = 10,
	}
}
