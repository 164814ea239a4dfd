/*
 * Shows the Google Play leaderboard when this object receives an OnClick message.
 */
using UnityEngine;

public class ShowLeaderBoardButton : MonoBehaviour {

	private void OnClick()
	{
		GooglePlayGameServices.Instance.ShowLeaderBoard ();
	}

}
