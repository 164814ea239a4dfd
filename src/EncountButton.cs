/*
 * Asks the shared ChallengerEncount instance to open the encounter dialog.
 */
using Solleren.Eagle.Network;
using UnityEngine;


public class EncountButton : MonoBehaviour
{

	private void OnShowEncountDialog()
	{
		ChallengerEncount.Instance.ShowEncountDialog();
	}
}
