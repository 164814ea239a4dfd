/// <summary>
/// A row of the hole master.
/// </summary>
[System.Serializable]
public class HOLE_DATA
{
	public int code;
	public int master_course_code;
	public HOLE_CATEGORY category;
	/// <summary>The NPC window shown when the hole is unlocked; 0 for none.</summary>
	public int unlock_npc_window;
}
