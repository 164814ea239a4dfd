// Placeholder until the team chat brings GuildChatUI.cs: only what the hole select names. Delete it then.
public class GuildChatUI
{
	public static readonly string chatUIPath = "UIs/GuildChatUI/2DParts/Chat Container";
}
