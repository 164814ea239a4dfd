/*
 * Holds the character level cap, 50, as an enum constant that callers read by casting to int.
 */
namespace Solleren.Eagle.Network
{
	// ==============================================
	//		キャラクター情報
	// ==============================================
	public enum CHARACTER
	{
		LEVEL_CAP    = 50,		// キャラクターレベル上限
	}
}
