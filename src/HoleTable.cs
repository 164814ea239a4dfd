/// <summary>
/// The holes of every course.
/// </summary>
public class HoleTable : MasterTable<HOLE_DATA>
{
	public HOLE_DATA Get(int code)
	{
		return rows.Find(row => row.code == code);
	}
}
