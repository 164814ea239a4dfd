/// <summary>
/// The NPC windows by code.
/// </summary>
public class NPCWindowTable : MasterTable<NPC_WINDOW_DATA>
{
	public NPC_WINDOW_DATA Get(int code)
	{
		return rows.Find(row => row.code == code);
	}
}
