using System.Collections.Generic;
using Solleren.Eagle.Network;

/// <summary>
/// The character levels, lowest first.
/// </summary>
public class LevelTable : MasterTable<LEVEL_DATA>
{
	public LEVEL_DATA Get(int level)
	{
		return rows.Find(row => row.code == level);
	}

	/// <summary>The sub-slots of a slot, each by the level that opens it.</summary>
	public List<int> SubslotOpenLevels(ATTACH_POINT point)
	{
		var levels = new List<int>();
		foreach (var row in rows)
		{
			int count = point == ATTACH_POINT.ACCESSORY ? row.accessory_subslot_count : row.subslot_count;
			while (levels.Count < count) levels.Add(row.code);
		}
		return levels;
	}
}
