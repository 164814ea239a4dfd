/// <summary>
/// The skills by code.
/// </summary>
public class SkillTable : MasterTable<SKILL_DATA>
{
	public SKILL_DATA Get(int code)
	{
		return rows.Find(row => row.code == code);
	}
}
