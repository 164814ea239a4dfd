/// <summary>
/// The effects of each course.
/// </summary>
public class CourseEffectTable : MasterTable<COURSE_EFFECT_DATA>
{
	public static COURSE_EFFECT_DATA GetData(int courseCode, HOLE_CATEGORY category)
	{
		return MasterDataManager.Instance.Get<CourseEffectTable>().rows.Find(row => row.master_course_code == courseCode && row.category == category);
	}
}
