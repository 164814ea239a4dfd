// Placeholder until the trial stages bring it: only what the golf course names. Delete it then.
using System;
using UnityEngine;

public class TrialStageObjectiveListUI : MonoBehaviour
{
	public void SetBattleMode() { throw new NotImplementedException(); }

	public void AddPlayPoint(int playPoint) { throw new NotImplementedException(); }

	public void AddTimeLimit(CountDownTimer timer, float seconds) { throw new NotImplementedException(); }

	public void AddHoleRing(HoleRingRoot holeRingRoot) { throw new NotImplementedException(); }

	public void AddShotDistance(float yards) { throw new NotImplementedException(); }

	public void AddNoBunker() { throw new NotImplementedException(); }

	public void AddFairwayKeep() { throw new NotImplementedException(); }

	public void AddAllNiceShot() { throw new NotImplementedException(); }

	public void UpdateObjective(HoleRecord holeRecord, bool isShotFinished) { throw new NotImplementedException(); }
}
