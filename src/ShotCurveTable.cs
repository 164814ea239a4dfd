/// <summary>
/// The shot curves.
/// </summary>
public class ShotCurveTable : MasterTable<SHOT_CURVE_DATA>
{
	public SHOT_CURVE_DATA Get(int code)
	{
		return rows.Find(row => row.code == code);
	}

	/// <summary>
	/// Finds a row by the type and level pair that ShotRecord keeps; Get(code) maps a saved curve
	/// code back to that pair.
	/// </summary>
	public SHOT_CURVE_DATA Get(int shotType, int level)
	{
		return rows.Find(row => row.shotType == shotType && row.level == level);
	}
}
