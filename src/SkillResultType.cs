/// <summary>
/// The colour of a skill's aura; NONE shows none.
/// </summary>
public enum SkillResultType
{
	NONE,
	ORANGE,
	YELLOW,
	BLUE,
	RED,
}
