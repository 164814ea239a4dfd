// Placeholder until the replay battle brings it: only what the trial stage's result names. Delete it then.
using System;
using UnityEngine;

public class ReplayBattleIssue : MonoBehaviour
{
	public void SetInfo(HoleResultInfo.TotalData totalData) { throw new NotImplementedException(); }
}
