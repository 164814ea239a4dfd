/// <summary>
/// A hole's category: the normal holes of an area and its hard ones.
/// </summary>
public enum HOLE_CATEGORY
{
	NORMAL,
	HARD,
}
