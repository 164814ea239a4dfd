/// <summary>
/// What the code input scene asks for: a new character name, a character to search, or an invite,
/// serial or pass code to redeem.
/// </summary>
public enum CodeType
{
	CHANGE_NAME,
	CHARACTER,
	INVITE,
	SERIAL,
	PASS,
}
