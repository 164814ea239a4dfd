using UnityEngine;

/// <summary>
/// The debug menu's choice of API server; it is given the manager whose endpoint it changes.
/// </summary>
public class DebugAPISelector : MonoBehaviour
{
	public WebAPIManager manager;
}
