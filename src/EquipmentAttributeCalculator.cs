using Solleren.Eagle.Network;

/// <summary>
/// The parameters that a character's equipment gives: each worn item's main and sub parameter at
/// its level, and its enchant.
/// </summary>
public class EquipmentAttributeCalculator
{
	// By ITEM_DATA.ParamKind: skill power, power, control, spin, stability.
	readonly int[] values = new int[6];

	public int SkillPower { get { return values[1]; } }
	public int Power { get { return values[2]; } }
	public int Control { get { return values[3]; } }
	public int Spin { get { return values[4]; } }
	public int Stability { get { return values[5]; } }

	public int TotalParam
	{
		get { return SkillPower + Power + Control + Spin + Stability; }
	}

	public void UpdateAttributes(CharacterEquipmentInfo equipment)
	{
		System.Array.Clear(values, 0, values.Length);
		for (var point = ATTACH_POINT.UPPER_BODY; point <= ATTACH_POINT.ACCESSORY; point++)
		{
			var slot = equipment.GetSlot(point);
			if (slot == null) continue;
			Add(slot.MainCharacterItem);
			if (slot.SubCharacterItems != null) slot.SubCharacterItems.ForEach(Add);
		}
	}

	void Add(CharacterItemInfo item)
	{
		if (item == null) return;
		var data = item.GetItemData();
		values[ITEM_DATA.ParamKind(data.GetMainParamType())] += item.GetMainParam();
		if (item.HasSubParam) values[ITEM_DATA.ParamKind(data.GetSubParamType())] += item.GetSubParam();
		values[item.EnchantType] += item.EnchantValue;
	}

	/// <summary>The full MP of the skill power.</summary>
	public int Mp
	{
		get { return PlayerParamMaster.Instance.GetMaxMp(SkillPower); }
	}
}
