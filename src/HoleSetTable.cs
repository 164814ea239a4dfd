using System.Collections.Generic;

/// <summary>
/// The hole sets of the replay battles.
/// </summary>
public class HoleSetTable : MasterTable<HOLE_SET_DATA>
{
	public HOLE_SET_DATA Get(int code)
	{
		return rows.Find(row => row.code == code);
	}

	/// <summary>The codes of the hole sets offered to the class, in the order of the table.</summary>
	public static List<int> GetCurrentHoleSetCodes(int rank)
	{
		return MasterDataManager.Instance.Get<HoleSetTable>().rows.FindAll(row => row.rank == rank).ConvertAll(row => row.code);
	}
}
