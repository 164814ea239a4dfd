// Placeholder until ClosetHUD.cs (which holds CodeInputHUD) enters the build with the codes: only what the home screen's files name. Delete it then.
public class CodeInputHUD
{
	public static CodeType? Mode
	{
		get { return (CodeType?)Eagle.SharedObjectManager.Get("CodeType"); }
		set { Eagle.SharedObjectManager.Register("CodeType", value); }
	}
}
