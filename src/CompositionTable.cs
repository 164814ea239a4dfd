/// <summary>
/// The composition and enchant rules by rarity.
/// </summary>
public class CompositionTable : MasterTable<COMPOSITION_DATA>
{
	public COMPOSITION_DATA Get(int rarity)
	{
		return rows.Find(row => row.code == rarity);
	}
}
