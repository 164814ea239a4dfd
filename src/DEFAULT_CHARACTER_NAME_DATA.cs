/// <summary>
/// A default name offered to a new character of the gender.
/// </summary>
[System.Serializable]
public class DEFAULT_CHARACTER_NAME_DATA
{
	public int gender;
	public string name;
}
