// Placeholder until ClosetHUD.cs (which holds CodeInputHUD) and CodeType enter the build with the codes: only what the home screen's files name. Delete it then.
public enum CodeType
{
	CHANGE_NAME,
	CHARACTER,
	INVITE,
	SERIAL,
	PASS,
}

public class CodeInputHUD
{
	public static CodeType? Mode
	{
		get { return (CodeType?)Eagle.SharedObjectManager.Get("CodeType"); }
		set { Eagle.SharedObjectManager.Register("CodeType", value); }
	}
}
