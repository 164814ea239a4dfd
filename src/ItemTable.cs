/// <summary>
/// The item master.
/// </summary>
public class ItemTable : MasterTable<ITEM_DATA>
{
	public ITEM_DATA Get(int code)
	{
		return rows.Find(row => row.code == code);
	}
}
