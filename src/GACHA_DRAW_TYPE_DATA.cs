using Solleren.Eagle.Network;

/// <summary>
/// A row of the gacha draw types: one way to draw from a gacha, its cost and its count.
/// </summary>
[System.Serializable]
public class GACHA_DRAW_TYPE_DATA
{
	public int code;
	public int master_gacha_code;
	public GACHA_COST_TYPE cost_type;
	public int cost_value;
	public int draw_count;
	public string gacha_type_name;
}
