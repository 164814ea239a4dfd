// Placeholder until the trial stages bring it: only what the golf course names. Delete it then.
using System;
using UnityEngine;

public class TRIAL_STAGE_DATA
{
	public Vector3 initial_position;
	public string clear_condition_1;
	public string clear_condition_2;
	public int clear_pp;
	public int clear_stroke;

	public bool HasClearPlayPoint { get { throw new NotImplementedException(); } }

	public string GetClearHoleRingName() { throw new NotImplementedException(); }

	public float GetClearTimeLimitSeconds() { throw new NotImplementedException(); }

	public float GetClearShotDistanceYards() { throw new NotImplementedException(); }
}
