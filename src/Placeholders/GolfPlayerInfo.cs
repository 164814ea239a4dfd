// Placeholder until the replay battle brings it: only what the golf course names. Delete it then.
using System;
using UnityEngine;

public class GolfPlayerInfo : MonoBehaviour
{
	public void SetPlayerInfo(GolfPlayer player, int totalScore) { throw new NotImplementedException(); }

	public void UpdateStrokeCount(int strokeCount) { throw new NotImplementedException(); }

	public void ShowShotCurrentIcon(bool show) { throw new NotImplementedException(); }
}
