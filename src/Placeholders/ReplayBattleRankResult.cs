// Placeholder until the replay battle brings it: only what the golf course names. Delete it then.
using System;
using UnityEngine;

public class ReplayBattleRankResult : MonoBehaviour
{
	public class ResultInfo
	{
		public int afterRank;
	}

	public void SetInfo(ResultInfo info) { throw new NotImplementedException(); }
}
