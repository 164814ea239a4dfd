using System.Collections.Generic;

/// <summary>
/// The holes of the nightmare stages.
/// </summary>
public class NightmareStageHoleTable : MasterTable<NIGHTMARE_STAGE_HOLE_DATA>
{
	/// <summary>The stage's holes in their order.</summary>
	public static List<NIGHTMARE_STAGE_HOLE_DATA> GetStageHoles(int stageCode)
	{
		var holes = MasterDataManager.Instance.Get<NightmareStageHoleTable>().rows.FindAll(row => row.master_nightmare_stage_code == stageCode);
		holes.Sort((x, y) => x.hole_number.CompareTo(y.hole_number));
		return holes;
	}
}
