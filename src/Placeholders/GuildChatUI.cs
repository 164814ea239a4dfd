// Placeholder until GuildChatUI.cs enters the build with the team chat: only what the home screen's files name. Delete it then.
using UnityEngine;

public class GuildChatUI : MonoBehaviour
{
	public static readonly string chatUIPath = "UIs/GuildChatUI/Guild Chat UI";

	public void ShowMiniChatMessageWindow()
	{
	}
}
