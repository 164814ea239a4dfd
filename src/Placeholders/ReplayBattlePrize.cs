// Placeholder until the replay battle brings it: only what the golf course names. Delete it then.
using System;
using Solleren.Eagle.Network;
using UnityEngine;

public class ReplayBattlePrize : MonoBehaviour
{
	public void SetInfo(ReplayBattleRewardInfo rewardInfo, PLAYER_RANK_DATA nextRank) { throw new NotImplementedException(); }
}
