/*
 * Shows the visual effect for a hole result and plays the matching jingle. Awake indexes the
 * inspector sources by id. CreateEffect spawns the effect hidden and shows it after its create
 * delay, and RemoveEffect destroys it after its remove delay. effectObjects holds the live
 * instance for each id so that removal can find it. CreateScoreEffect runs the whole sequence from
 * a stroke count and a score relative to par.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GolfCourseResultEffect : MonoBehaviour
{
	public GolfCourseResultEffectSource[] effectSources;
	private Dictionary<GolfCourseResultID, GolfCourseResultEffectSource> effects;
	private Dictionary<GolfCourseResultID, GameObject> effectObjects;
	
	private void Awake()
	{
		// A duplicate Id makes Add throw here; an id missing from effectSources makes later
		// lookups throw KeyNotFoundException.
		effects = new Dictionary<GolfCourseResultID, GolfCourseResultEffectSource>(effectSources.Length);
		for (var i = 0; i < effectSources.Length; i++) {
			effects.Add(effectSources[i].Id, effectSources[i]);
		}
		effectObjects = new Dictionary<GolfCourseResultID, GameObject>();
	}
	
	
	public void CreateEffect(GolfCourseResultID id, Transform parent)
	{
		StartCoroutine(WaitCreateEffect(id, parent));
	}
	
	
	private IEnumerator WaitCreateEffect(GolfCourseResultID id, Transform parent)
	{
		var effect = effects[id];
		// Spawned at the parent's local position taken as a world position, then reparented and
		// moved to the prefab's own local offset, which decides where it shows.
		var effectObj = Object.Instantiate(effect.VisualEffect, parent.localPosition, Quaternion.identity) as GameObject;
		effectObj.transform.parent = parent;
		effectObj.transform.localPosition = effect.VisualEffect.transform.localPosition;
		// Reparenting keeps world scale, so Base, Draw and Lose end up with a scale that offsets
		// the parent's scale instead of copying the prefab's.
		if (id != GolfCourseResultID.Base && id != GolfCourseResultID.Draw && id != GolfCourseResultID.Lose) {
			effectObj.transform.localScale = effect.VisualEffect.transform.localScale;
		}
		
		// One instance per id is tracked; creating the same id again overwrites the entry, and the
		// earlier object can no longer be removed through it.
		effectObjects[id] = effectObj;
		effectObj.SetActive(false);
		if (effect.CreateDelay > 0f) {
			yield return new WaitForSeconds(effect.CreateDelay);
		}
		// A removal during the wait may have destroyed the object; Unity's == treats destroyed
		// objects as null.
		if (effectObj != null) {
			effectObj.SetActive(true);
		}
	}
	
	
	public void RemoveEffect(GolfCourseResultID id)
	{
		StopCoroutine("WaitRemoveEffect");
		
		StartCoroutine(WaitRemoveEffect(id));
	}
	
	
	private IEnumerator WaitRemoveEffect(GolfCourseResultID id)
	{
		var effect = effects[id];
		// CreateScoreEffect schedules removal at creation time, so a CreateDelay of 0.5 and a
		// RemoveDelay of 3 show the effect from 0.5 s to 3 s.
		if (effect.RemoveDelay > 0f) {
			yield return new WaitForSeconds(effect.RemoveDelay);
		}
		// Does nothing if no effect was created for the id.
		if (effectObjects.ContainsKey(id)) {
			Object.Destroy(effectObjects[id]);
			effectObjects.Remove(id);
		}
	}
	
	public GolfCourseResultID ConvertStateID(AnimationStateID stateID)
	{
		// Any state other than Win or Draw counts as Lose.
		if (stateID == AnimationStateID.Win) {
			return GolfCourseResultID.Win;
		} else if (stateID == AnimationStateID.Draw) {
			return GolfCourseResultID.Draw;
		} else {
			return GolfCourseResultID.Lose;
		}
	}
	
	public GolfCourseResultID GetScoreEffectID(int stroke, int score)
	{
		// One stroke always means HoleInOne, so a par-3 ace (score -2) gives HoleInOne, not Eagle.
		if(stroke == 1) {
			return GolfCourseResultID.HoleInOne;
		}
		else {
			// The default catches every unlisted score, both 9 and above and anything below -4.
			switch(score) {
			case -4:
				return GolfCourseResultID.Condor;
			case -3:
				return GolfCourseResultID.Albatross;
			case -2:
				return GolfCourseResultID.Eagle;
			case -1:
				return GolfCourseResultID.Birdie;
			case 0:
				return GolfCourseResultID.Par;
			case 1:
				return GolfCourseResultID.Bogey;
			case 2:
				return GolfCourseResultID.DoubleBogey;
			case 3:
				return GolfCourseResultID.TripleBogey;
			case 4:
				return GolfCourseResultID.Puls4;
			case 5:
				return GolfCourseResultID.Plus5;
			case 6:
				return GolfCourseResultID.Plus6;
			case 7:
				return GolfCourseResultID.Plus7;
			case 8:
				return GolfCourseResultID.Plus8;
			default:
				return GolfCourseResultID.Plus9;
			}
		}
	}
	
	public void JingleResult(int stroke, int score)
	{
		if (stroke == 1) {
			Sounds.Jingle.ResultHIO.Play();
		} else {
			// Every score over par shares the bogey jingle, and every score of -2 or lower shares
			// the eagle jingle.
			if (score >= 1) {
				Sounds.Jingle.ResultBogey.Play();
			} else if (score == 0) {
				Sounds.Jingle.ResultPar.Play();
			} else if (score == -1) {
				Sounds.Jingle.ResultBirdie.Play();
			}else{
				Sounds.Jingle.ResultEagle.Play();
			}
		}
	}
	
	public void CreateScoreEffect(int score, int strokeCount, Transform uiCameraTransform)
	{
		GolfCourseResultID effectID = GetScoreEffectID(strokeCount, score);
		CreateEffect(effectID, uiCameraTransform);
		JingleResult(strokeCount, score);
		// Removal is scheduled at once, so RemoveDelay sets how long the effect lasts.
		RemoveEffect(effectID);
	}

	public void RemoveScoreEffect(int score, int strokeCount)
	{
		GolfCourseResultID effectID = GetScoreEffectID(strokeCount, score);
		RemoveEffect(effectID);
	}
}
