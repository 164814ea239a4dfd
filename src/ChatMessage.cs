using System;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// A message of the team chat: its sender, text and time. The player's own messages stand at the
/// right of the window, the others' at its left. A tap on the sender closes the chat and shows the
/// sender's profile.
/// </summary>
public class ChatMessage : MonoBehaviour
{
	[SerializeField] UILabel nameLabel = null;
	[SerializeField] UILabel messageLabel = null;
	[SerializeField] UILabel timeLabel = null;

	GuildMessageInfo info;
	Action closeChat;

	public void SetMessage(GuildMessageInfo info, Action closeChat)
	{
		this.info = info;
		this.closeChat = closeChat;
		nameLabel.text = info.Alert ? TextManager.GetString("CHAT_FEED_SENDER") : info.CharacterInfo.Name;
		messageLabel.text = info.Message;
		timeLabel.text = DateTime.Parse(info.CreatedAt).ToString("HH:mm");
	}

	public void Alignment(float width)
	{
		var pos = transform.localPosition;
		if (!info.Alert && info.CharacterInfo.Id == WebAPIManager.GetInstance().CharacterInfo.Id)
		{
			pos.x = width - NGUIMath.CalculateRelativeWidgetBounds(transform).size.x;
		}
		else
		{
			pos.x = 0;
		}
		transform.localPosition = pos;
	}

	void OnShowProfile()
	{
		closeChat();
		ProfileHUDManager.ShowPanel(info.CharacterInfo.Id);
	}
}
