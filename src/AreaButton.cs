using UnityEngine;

/// <summary>
/// The button of a course (area) among the hole sets' areas, unlocked once a hole of it is.
/// </summary>
public class AreaButton : MonoBehaviour
{
	public int courceNo;

	public bool IsUnlock { get; set; }
}
