using UnityEngine;

/// <summary>
/// The lock on a hole that is not unlocked yet: a tap tells how to unlock it.
/// </summary>
public class HoleLockButton : MonoBehaviour
{
	public int HoleId { get; set; }

	void OnClick()
	{
		HoleUnlockInformationDialog.Open(HoleId);
	}
}
