/*
 * Displays the static version string in the UILabel on this same GameObject when it wakes.
 */
using UnityEngine;

public class VersionLabel : MonoBehaviour
{
	public static readonly string version = "v1.4.1";
	public static readonly int clientVersion = 141;

    private UILabel label;

    private void Awake()
    {
        label = GetComponent<UILabel>();
        label.text = version;
    }
}
