/// <summary>
/// A player's main parameters.
/// </summary>
public enum MAIN_PARAMETER
{
	POWER,
	CONTROL,
	SPIN,
	STABILITY,
	SKILL_POWER,
}
