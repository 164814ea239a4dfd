/// <summary>
/// The gacha master.
/// </summary>
public class GachaTable : MasterTable<GACHA_DATA>
{
	public GACHA_DATA Get(int code)
	{
		return rows.Find(row => row.code == code);
	}
}
