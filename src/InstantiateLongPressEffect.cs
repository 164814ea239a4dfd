using UnityEngine;

/// <summary>
/// The effect shown on a button while it is held.
/// </summary>
public class InstantiateLongPressEffect : MonoBehaviour
{
}
