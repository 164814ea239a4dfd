/// <summary>
/// The courses (areas).
/// </summary>
public class CourseTable : MasterTable<COURSE_DATA>
{
	public COURSE_DATA Get(int code)
	{
		return rows.Find(row => row.code == code);
	}
}
