/// <summary>
/// The character levels, lowest first.
/// </summary>
public class LevelTable : MasterTable<LEVEL_DATA>
{
	public LEVEL_DATA Get(int level)
	{
		return rows.Find(row => row.code == level);
	}
}
