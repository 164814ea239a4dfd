/// <summary>
/// A line of a scenario: its window type ("npc_window", "event", "once", ...), its value (a window
/// id, a flag or an analytics label) and the events of its yes and no answers ("play:Name",
/// "stop", "jump:Scene@option").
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
