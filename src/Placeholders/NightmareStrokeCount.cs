// Placeholder until the nightmare stages bring it: only what the golf course names. Delete it then.
using System;
using UnityEngine;

public class NightmareStrokeCount : MonoBehaviour
{
	public void SetStageInfo(int stageCode) { throw new NotImplementedException(); }

	public void SetStrokeCount(int strokeCount) { throw new NotImplementedException(); }
}
