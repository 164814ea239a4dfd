/// <summary>
/// A row of the skill master: the skill an item brings.
/// </summary>
[System.Serializable]
public class SKILL_DATA
{
	public int code;
	public string name;
	public string SpriteName;
}
