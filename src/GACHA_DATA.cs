using Solleren.Eagle.Network;

/// <summary>
/// A row of the gacha master; gacha_type 2 is a box gacha.
/// </summary>
[System.Serializable]
public class GACHA_DATA
{
	public int code;
	public string gacha_title;
	public int gacha_type;
	public string movie_url;
	public GENDER gender_type;
}
