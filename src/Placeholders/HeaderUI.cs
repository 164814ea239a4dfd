// Placeholder until HeaderUI.cs enters the build with the home screen: only what the shops call. Delete it then.
using UnityEngine;

public class HeaderUI : MonoBehaviour
{
	public void Refresh()
	{
	}
}
