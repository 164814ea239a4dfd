using UnityEngine;

/// <summary>
/// A part of the golf course HUD whose touches can be turned off while it shows.
/// </summary>
public class UIParts : MonoBehaviour
{
	public void SetEnableCollisionsInChildren(bool enable)
	{
		foreach (var collider in GetComponentsInChildren<Collider>(true))
		{
			collider.enabled = enable;
		}
	}
}
