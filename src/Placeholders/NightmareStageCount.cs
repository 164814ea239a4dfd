// Placeholder until the nightmare stages bring it: only what the golf course names. Delete it then.
using System;
using UnityEngine;

public class NightmareStageCount : MonoBehaviour
{
	public void SetStageInfo(NIGHTMARE_STAGE_HOLE_DATA holeData) { throw new NotImplementedException(); }
}
