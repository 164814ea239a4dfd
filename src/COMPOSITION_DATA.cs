/// <summary>
/// A row of the composition master, by rarity (code): the experience a material of the rarity gives,
/// the experience a base of the rarity needs for each level (times the level), the gold a material
/// costs on a base of the rarity, and an enchant's gold and the ranges of the parameter it gives.
/// </summary>
[System.Serializable]
public class COMPOSITION_DATA
{
	public int code;
	public int exp;
	public int level_exp;
	public int gold;
	public int enchant_gold;
	public int enchant_min;
	public int enchant_max;
	public int skill_enchant_min;
	public int skill_enchant_max;
}
