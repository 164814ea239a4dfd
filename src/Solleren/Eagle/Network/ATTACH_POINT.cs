namespace Solleren.Eagle.Network
{
	// ==============================================
	//		装備部位 (the item master's attachPoint; 0 is an item that is not worn)
	// ==============================================
	public enum ATTACH_POINT
	{
		UPPER_BODY = 1,
		LOWER_BODY = 2,
		HEAD       = 3,
		HANDS      = 4,
		FEET       = 5,
		CLUB       = 6,
		ACCESSORY  = 7,
		HAIR       = 8,
		FACE       = 9,
	}
}
