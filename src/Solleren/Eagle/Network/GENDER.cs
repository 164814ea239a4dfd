/*
 * Character gender codes. Numbering starts at 1, so 0 is neither.
 */
namespace Solleren.Eagle.Network
{
	// ==============================================
	//		性別
	// ==============================================
	public enum GENDER
	{
		MALE   = 1,		// 男性
		FEMALE = 2,		// 女性
	}
}
