/// <summary>
/// A row of the level master: the total experience at which a character reaches the level (code),
/// the equipment cost it may wear and the sub-slots open to it.
/// </summary>
[System.Serializable]
public class LEVEL_DATA
{
	public int code;
	public int experience;
	public int cost;
	public int subslot_count;
	public int accessory_subslot_count;
}
