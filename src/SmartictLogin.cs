using UnityEngine;

/// <summary>
/// The account transfer login panel, shown over the camera it is given.
/// </summary>
public class SmartictLogin : MonoBehaviour
{
	public Camera UiCamera { get; set; }
}
