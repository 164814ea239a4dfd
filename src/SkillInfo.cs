using Solleren.Eagle.Network;

/// <summary>
/// A skill at a level, from the skill master: its two effects, its cost and the play points it
/// gives. Empty is no skill.
/// </summary>
public class SkillInfo
{
	/// <summary>One effect of a skill: its kind and its figure.</summary>
	public class SkillSet
	{
		public SkillKind Kind;
		public float parameter1;
	}

	public static readonly SkillInfo Empty = new SkillInfo();

	public SKILL_DATA Data { get; private set; }
	public int Level { get; private set; }
	public SkillSet SkillA { get; private set; }
	public SkillSet SkillB { get; private set; }

	public bool IsEmpty
	{
		get { return Data == null; }
	}

	SkillInfo()
	{
		SkillA = new SkillSet();
		SkillB = new SkillSet();
	}

	/// <summary>The skill of the code at the level; null for code 0.</summary>
	public static SkillInfo Create(int code, int level)
	{
		if (code == 0)
		{
			return null;
		}
		var data = MasterDataManager.Instance.Get<SkillTable>().Get(code);
		return new SkillInfo {
			Data = data,
			Level = level,
			SkillA = new SkillSet { Kind = data.skill_a_kind, parameter1 = data.skill_a_parameter1 },
			SkillB = new SkillSet { Kind = data.skill_b_kind, parameter1 = data.skill_b_parameter1 },
		};
	}

	public static SkillInfo Create(ShotRecordInfo info)
	{
		return Create(info.SkillCode, info.SkillLevel);
	}

	public SkillSet GetSkillSet(SkillKind kind)
	{
		if (SkillA.Kind == kind)
		{
			return SkillA;
		}
		return SkillB.Kind == kind ? SkillB : null;
	}

	public int GetCost()
	{
		return Data.cost;
	}

	public PlayPoint GetPlayPoint()
	{
		return Data.play_point > 0 ? new PlayPoint(PlayPointType.Shot, PlayPoint.Skill, Data.play_point) : null;
	}

	bool Has(params SkillKind[] kinds)
	{
		foreach (var kind in kinds)
		{
			if (GetSkillSet(kind) != null)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>A skill that changes the ball's flight.</summary>
	public bool IsShotSkill()
	{
		return Has(SkillKind.TomahawkShot, SkillKind.MizukiriShot, SkillKind.LeafThroughShot, SkillKind.PowerUpShot);
	}

	public bool IsBunkerSkill()
	{
		return Has(SkillKind.BunkerClubShot);
	}

	/// <summary>Whether the skill lets the club play from a bunker as a sand wedge does; its figure is the club.</summary>
	public bool IsBunkerClubShot(GolfClubEnum club)
	{
		var skillSet = GetSkillSet(SkillKind.BunkerClubShot);
		return skillSet != null && (int)skillSet.parameter1 == (int)club;
	}

	public bool IsPuttSkill()
	{
		return Has(SkillKind.PuttingLine);
	}

	public bool IsNonPuttSkill()
	{
		return !IsPuttSkill();
	}

	public bool IsWindSkill()
	{
		return Has(SkillKind.WindStop, SkillKind.WindPowerUp, SkillKind.WindPowerDown, SkillKind.WindDirectionReset);
	}

	/// <summary>The aura around the body, by the skill's colour; none for NONE.</summary>
	public SkillEffectID? GetBodyAuraEffectID()
	{
		if (Data.resultType == SkillResultType.NONE)
		{
			return null;
		}
		// Each colour has three effects in a row: aura, ball, explode.
		return (SkillEffectID)(((int)Data.resultType - 1) * 3);
	}

	public SkillEffectID? GetBallAuraEffectID()
	{
		var body = GetBodyAuraEffectID();
		return body == null ? (SkillEffectID?)null : body.Value + 1;
	}
}
