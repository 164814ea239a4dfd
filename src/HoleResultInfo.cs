using System.Collections.Generic;

/// <summary>
/// The results of the holes of the replay battle being played, hole by hole.
/// </summary>
public class HoleResultInfo
{
	static readonly List<HoleResultInfo> results = new List<HoleResultInfo>();

	/// <summary>Empties the results, for a new battle.</summary>
	public static void Clear()
	{
		results.Clear();
	}
}
