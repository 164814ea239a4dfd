using System.Collections.Generic;

/// <summary>
/// A row of the NPC window master: the window's layout and the components it shows, in order.
/// </summary>
[System.Serializable]
public class NPC_WINDOW_DATA
{
	[System.Serializable]
	public class WindowConponent
	{
		public string type;
		public string value;
	}

	public int code;
	public string positionType;
	public bool grayOut;
	public string atlasName;
	public int windowHeight;
	public string npcImageType;
	public List<WindowConponent> components;

	/// <summary>
	/// A new list each call, so a caller may reorder it.
	/// </summary>
	public List<WindowConponent> GetComponentList()
	{
		return new List<WindowConponent>(components);
	}
}
