/// <summary>
/// A row of the player rank (class) master; code is the rank, from 0.
/// </summary>
[System.Serializable]
public class PLAYER_RANK_DATA
{
	public int code;
	public string name;
	public string icon_name;

	public string GetIconName()
	{
		return icon_name;
	}
}
