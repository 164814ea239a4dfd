using System.Collections.Generic;

/// <summary>
/// A club's shot distances, by the player's power.
/// </summary>
[System.Serializable]
public class ShotDistanceClubInfo
{
	public GolfClubEnum club;
	/// <summary>The distances from each power on, the power rising.</summary>
	public List<ShotDistancePowerInfo> powers = new List<ShotDistancePowerInfo>();

	public ShotDistancePowerInfo GetShotDistancePowerInfo(int power)
	{
		ShotDistancePowerInfo found = powers[0];
		foreach (var info in powers)
		{
			if (info.power <= power)
			{
				found = info;
			}
		}
		return found;
	}
}
