using System.Collections.Generic;

/// <summary>
/// The holes of every course.
/// </summary>
public class HoleTable : MasterTable<HOLE_DATA>
{
	public HOLE_DATA Get(int code)
	{
		return rows.Find(row => row.code == code);
	}

	/// <summary>The holes of a course by their codes.</summary>
	public Dictionary<int, HOLE_DATA> GetHolesInCourse(int courseCode)
	{
		var holes = new Dictionary<int, HOLE_DATA>();
		foreach (var row in rows.FindAll(row => row.master_course_code == courseCode))
		{
			holes[row.code] = row;
		}
		return holes;
	}
}
