using UnityEngine;

/// <summary>
/// Holds objects to be left out of a gray-out effect.
/// </summary>
public class GrayedOutTarget : MonoBehaviour
{
	public GameObject[] IgnoreTargets;
}
