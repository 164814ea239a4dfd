using System.Collections.Generic;

/// <summary>
/// Play points given in a hole: when, for what (a text key) and how many. While a play point up
/// skill runs, the points of a kind are multiplied by its ratio.
/// </summary>
public class PlayPoint
{
	public const string NiceShot = "PLAY_POINT_NICE_SHOT";
	public const string GreenOn = "PLAY_POINT_GREEN_ON";
	public const string CupIn = "PLAY_POINT_CUP_IN";
	public const string MpRecover = "PLAY_POINT_MP_RECOVER";
	public const string Skill = "PLAY_POINT_SKILL";

	static readonly Dictionary<string, float> points = new Dictionary<string, float>
	{
		{ NiceShot, 10f },
		{ GreenOn, 10f },
		{ CupIn, 20f },
	};

	static float pointGainRatio = 1f;

	public PlayPointType Type { get; private set; }
	public string Name { get; private set; }
	public float Point { get; private set; }

	public PlayPoint(PlayPointType type, string name, float point)
	{
		Type = type;
		Name = name;
		Point = point;
	}

	/// <summary>The play points of a kind, at the ratio of the moment.</summary>
	public PlayPoint(PlayPointType type, string name) : this(type, name, points[name] * pointGainRatio)
	{
	}

	/// <summary>Recovered MP gives a play point for every 5 MP, more with the skill power.</summary>
	public static PlayPoint GetMpRecoverPlayPoint(int recoverMp, int skillPower, PlayPointType type)
	{
		float point = recoverMp / 5f * (1f + skillPower / 100f) * pointGainRatio;
		return point < 1f ? null : new PlayPoint(type, MpRecover, point);
	}

	public static void SetPointGainRatio(SkillInfo.SkillSet skillSet)
	{
		pointGainRatio = skillSet.parameter1;
	}

	public static void ResetPointGainRatio()
	{
		pointGainRatio = 1f;
	}

	/// <summary>The value as it shows with one decimal ("F1"), so that shown values compare as they show.</summary>
	public static float RoundAsStringF1(float value)
	{
		return float.Parse(value.ToString("F1"));
	}
}
