/// <summary>
/// The gacha draw type master.
/// </summary>
public class GachaDrawTypeTable : MasterTable<GACHA_DRAW_TYPE_DATA>
{
	public GACHA_DRAW_TYPE_DATA Get(int code)
	{
		return rows.Find(row => row.code == code);
	}
}
