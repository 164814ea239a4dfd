using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of the course effect master: for a course's normal or hard holes, the wind effect and the
/// landing effect of each ground, shown when the ball lands faster than the ground's magnitude.
/// </summary>
[System.Serializable]
public class COURSE_EFFECT_DATA
{
	[System.Serializable]
	public class LandingEffect
	{
		public GroundType groundType;
		public string effectName;
		public float magnitude;
	}

	public int master_course_code;
	public HOLE_CATEGORY category;
	public string wind_effect;
	public List<LandingEffect> landing_effects = new List<LandingEffect>();

	public Dictionary<GroundType, string> GetLandingEffectNameDictionary()
	{
		var names = new Dictionary<GroundType, string>();
		foreach (var effect in landing_effects)
		{
			names[effect.groundType] = effect.effectName;
		}
		return names;
	}

	public float GetLandingEffectMagnitude(GroundType groundType)
	{
		var effect = landing_effects.Find(e => e.groundType == groundType);
		return effect == null ? 0f : effect.magnitude;
	}

	public CourseWindEffect GetCourseWindEffect()
	{
		return ((GameObject)Object.Instantiate(Resources.Load(wind_effect))).GetComponent<CourseWindEffect>();
	}
}
