/// <summary>
/// The holes of every course.
/// </summary>
public class HoleTable : MasterTable<HOLE_DATA>
{
}
