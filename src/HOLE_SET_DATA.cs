using System.Collections.Generic;

/// <summary>
/// A row of the hole set master: the holes a replay battle plays in turn, offered to one class
/// (player rank).
/// </summary>
[System.Serializable]
public class HOLE_SET_DATA
{
	public int code;
	public string set_name;
	public int stamina_cost;
	public int rank;
	public List<int> master_hole_code = new List<int>();

	/// <summary>A line a hole: its course's name and its number.</summary>
	public List<string> GetHoleLabelList()
	{
		var courses = MasterDataManager.Instance.Get<CourseTable>();
		var holes = MasterDataManager.Instance.Get<HoleTable>();
		return master_hole_code.ConvertAll(code => {
			var hole = holes.Get(code);
			return string.Format("{0} {1}H", courses.Get(hole.master_course_code).name, hole.hole_num);
		});
	}
}
