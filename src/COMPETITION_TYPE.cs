/// <summary>
/// Whose score an event reward counts: the player's own, the team's total, or the character's.
/// </summary>
public enum COMPETITION_TYPE
{
	INDIVIDUAL,
	TEAM,
	CHARACTER,
}
