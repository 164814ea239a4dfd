/// <summary>
/// A line of a scenario: rows with the same name play in order. window_type says what the line does,
/// value holds its window id or flag, yes_event and no_event what follows a press ("play:name",
/// "stop", "jump:scene").
/// </summary>
[System.Serializable]
public class SCENARIO_DATA
{
	public string name;
	public string window_type;
	public string value;
	public string yes_event;
	public string no_event;
}
