namespace Solleren.Eagle.Network
{
	// ==============================================
	//		アイテムの効果 (the item master's resultType; also read as ItemType)
	// ==============================================
	public enum RESULT_TYPE
	{
		NO_EFFECT               = 0,
		RESTORE_STAMINA         = 1,	// resultValue points
		RESTORE_STAMINA_PERCENT = 2,	// resultValue percent of the maximum
		BUYABLE_STORAGE         = 10,	// the storage grows by the lineup's amount
	}
}
