using UnityEngine;

/// <summary>
/// A row of the shot curve master: a curve of a shot type at a level, allowed from a control
/// parameter on; x and z are the share of the club's distance that goes sideways and forward.
/// </summary>
[System.Serializable]
public class SHOT_CURVE_DATA
{
	public int code;
	public int shotType;
	public int level;
	public string name;
	public int necessary_control;
	public float x;
	public float z;

	/// <summary>The straight shot, code 0.</summary>
	public static SHOT_CURVE_DATA Straight
	{
		get { return MasterDataManager.Instance.Get<ShotCurveTable>().Get(0); }
	}

	public bool IsAllowed(int control)
	{
		return control >= necessary_control;
	}

	/// <summary>The landing point of a shot of this curve that flies the distance forward.</summary>
	public Vector3 GetDistance(float distance)
	{
		return new Vector3(x * distance, 0f, z * distance);
	}
}
