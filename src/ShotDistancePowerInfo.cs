using UnityEngine;

/// <summary>
/// A club's carry at full power for players from a power on; a shot carries in proportion to the
/// gauge's power, along its curve.
/// </summary>
[System.Serializable]
public class ShotDistancePowerInfo
{
	public int power;
	public float distance;

	/// <summary>Where a shot of the curve lands, from the ball: x sideways, z forward.</summary>
	public Vector3 GetDistance(int curveId, float shotPower)
	{
		return MasterDataManager.Instance.Get<ShotCurveTable>().Get(curveId).GetDistance(distance * shotPower);
	}

	/// <summary>The power that carries a shot of the curve the distance forward.</summary>
	public float GetPower(int curveId, float shotDistance)
	{
		return shotDistance / GetDistance(curveId, 1f).magnitude;
	}
}
