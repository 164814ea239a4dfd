// Placeholder until the closet brings EquipmentAttributeCalculator with the items' parameters: only what the home screen's files name, every figure 0. Delete it then.
using Solleren.Eagle.Network;

public class EquipmentAttributeCalculator
{
	public int TotalParam { get; private set; }
	public int SkillPower { get; private set; }
	public int Power { get; private set; }
	public int Spin { get; private set; }
	public int Control { get; private set; }
	public int Stability { get; private set; }

	public void UpdateAttributes(CharacterEquipmentInfo equipment)
	{
	}
}
