/// <summary>
/// A row of the level master: the total experience at which a character reaches the level (code).
/// </summary>
[System.Serializable]
public class LEVEL_DATA
{
	public int code;
	public int experience;
}
