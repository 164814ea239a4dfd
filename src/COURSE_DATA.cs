/// <summary>
/// A row of the course master: an area of holes and how its hole icons are drawn.
/// </summary>
[System.Serializable]
public class COURSE_DATA
{
	public int code;
	public string name;
	public bool holeLabelFontWhite;
	public float holeLabelOffsetX;
	public float holeLabelOffsetY;
	public float holeMedalOffsetX;
	public float holeMedalOffsetY;
}
