/// <summary>
/// A row of the hole master.
/// </summary>
[System.Serializable]
public class HOLE_DATA
{
	public int code;
	public int master_course_code;
}
