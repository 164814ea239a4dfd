using Solleren.Eagle.Network;

/// <summary>
/// A row of the item master.
/// </summary>
[System.Serializable]
public class ITEM_DATA
{
	public int code;
	public string name;
	public string iconPath;
	public int rarity;
	public int powerBase;
	public string description;
	public int gold;
	public int gender;		// 0 = both, 1 = male, 2 = female
	public int attachPoint;	// ATTACH_POINT; 0 = not worn (consumables)
	public int resultType;	// RESULT_TYPE
	public int resultValue;
	public int cost;
	public int skillCode;
	public int maxLevel;
	public int growthRate;	// percent of each base parameter gained per level above 1
	public int skillPowerBase;
	public int controlBase;
	public int spinBase;
	public int stabilityBase;

	public bool IsEquipment
	{
		get { return attachPoint >= (int)ATTACH_POINT.UPPER_BODY && attachPoint <= (int)ATTACH_POINT.ACCESSORY; }
	}

	public bool IsAvatarCustomize
	{
		get { return IsAttachPoint(ATTACH_POINT.HAIR) || IsAttachPoint(ATTACH_POINT.FACE); }
	}

	public bool HasSkill
	{
		get { return skillCode > 0; }
	}

	public bool HasSubParam
	{
		get { return GetSubParamType() != 0; }
	}

	public bool IsAttachPoint(ATTACH_POINT point)
	{
		return attachPoint == (int)point;
	}

	public bool IsFixedLevelItem()
	{
		return maxLevel <= 1;
	}

	public int LevelCap()
	{
		return maxLevel;
	}

	/// <summary>
	/// The parameter that a slot stands for, in the enchant types' order: 1 skill power, 2 power,
	/// 3 control, 4 spin, 5 stability; 0 for none.
	/// </summary>
	public static int ParamKind(ATTACH_POINT point)
	{
		switch (point)
		{
			case ATTACH_POINT.HEAD:
			case ATTACH_POINT.ACCESSORY: return 1;
			case ATTACH_POINT.UPPER_BODY:
			case ATTACH_POINT.CLUB: return 2;
			case ATTACH_POINT.HANDS: return 3;
			case ATTACH_POINT.LOWER_BODY: return 4;
			case ATTACH_POINT.FEET: return 5;
		}
		return 0;
	}

	/// <summary>An item's main parameter is the one its slot stands for.</summary>
	public ATTACH_POINT GetMainParamType()
	{
		return (ATTACH_POINT)attachPoint;
	}

	/// <summary>The first other parameter with a base value, or 0 when there is none.</summary>
	public ATTACH_POINT GetSubParamType()
	{
		foreach (var point in new[] { ATTACH_POINT.HEAD, ATTACH_POINT.UPPER_BODY, ATTACH_POINT.HANDS, ATTACH_POINT.LOWER_BODY, ATTACH_POINT.FEET })
		{
			if (ParamKind(point) != ParamKind(GetMainParamType()) && GetBaseParamValue(point) > 0) return point;
		}
		return 0;
	}

	public int GetBaseParamValue(ATTACH_POINT point)
	{
		switch (ParamKind(point))
		{
			case 1: return skillPowerBase;
			case 2: return powerBase;
			case 3: return controlBase;
			case 4: return spinBase;
			case 5: return stabilityBase;
		}
		return 0;
	}

	public SKILL_DATA GetSkillData()
	{
		return MasterDataManager.Instance.Get<SkillTable>().Get(skillCode);
	}
}
