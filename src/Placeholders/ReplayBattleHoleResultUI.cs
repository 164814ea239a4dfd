// Placeholder until the replay battle brings it: only what the golf course names. Delete it then.
using System;
using UnityEngine;

public class ReplayBattleHoleResultUI : MonoBehaviour
{
	public void ShowReplayBattleResult(HoleRecord holeRecord, bool isLastHole) { throw new NotImplementedException(); }
}
