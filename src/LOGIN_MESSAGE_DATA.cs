/// <summary>
/// A row of the login message master: up to four conditions (a function name and its argument)
/// and the NPC window to open when all pass.
/// </summary>
[System.Serializable]
public class LOGIN_MESSAGE_DATA
{
	public string func1;
	public int arg1;
	public string func2;
	public int arg2;
	public string func3;
	public int arg3;
	public string func4;
	public int arg4;
	public int npcWindowCode;
}
