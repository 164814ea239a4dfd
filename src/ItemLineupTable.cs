/// <summary>
/// The shop lineups.
/// </summary>
public class ItemLineupTable : MasterTable<ITEM_LINEUP_DATA>
{
}
