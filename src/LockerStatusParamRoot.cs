using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The locker's parameter window: the five parameters and their total for the equipment, with the
/// change from the saved equipment while it is being edited.
/// </summary>
public class LockerStatusParamRoot : MonoBehaviour
{
	[SerializeField] UILabel totalLabel;
	[SerializeField] UILabel skillPowerLabel;
	[SerializeField] UILabel powerLabel;
	[SerializeField] UILabel controlLabel;
	[SerializeField] UILabel spinLabel;
	[SerializeField] UILabel stabilityLabel;

	NewLockerHUD.eSTATUDISPLAYTYPE displayType;

	public void SetStatusDisplayType(NewLockerHUD.eSTATUDISPLAYTYPE type)
	{
		displayType = type;
	}

	public void SetStatusParam(CharacterEquipmentInfo oldInfo, CharacterEquipmentInfo newInfo)
	{
		var before = oldInfo.calculator;
		var after = newInfo.calculator;
		SetParam(totalLabel, before.TotalParam, after.TotalParam);
		SetParam(skillPowerLabel, before.SkillPower, after.SkillPower);
		SetParam(powerLabel, before.Power, after.Power);
		SetParam(controlLabel, before.Control, after.Control);
		SetParam(spinLabel, before.Spin, after.Spin);
		SetParam(stabilityLabel, before.Stability, after.Stability);
	}

	void SetParam(UILabel label, int before, int after)
	{
		label.text = displayType == NewLockerHUD.eSTATUDISPLAYTYPE.Change && after != before
			? string.Format("{0}({1:+0;-0})", after, after - before)
			: after.ToString();
	}
}
