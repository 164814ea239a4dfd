/*
 * Shows one guild message as a short pop-up. Alerts get a localized sender name and the feed
 * colours; other messages get their sender's name and the normal colours. The object stays
 * inactive from Awake until PlayTween activates it and enables its position and scale tweens.
 */
using UnityEngine;

public class MiniChatMessageWindow : MonoBehaviour
{
	[SerializeField] private UILabel nameLabel = null;
	[SerializeField] private UILabel messageLabel = null;
	[SerializeField] private UISprite backgroundSprite = null;
	[SerializeField] private TweenPosition tweenPosition = null;
	[SerializeField] private TweenScale tweenScale = null;
	[SerializeField] private Color feedNameColor;
	[SerializeField] private Color feedMessageColor;
	[SerializeField] private Color feedBackgroundColor;
	[SerializeField] private Color nameColor;
	[SerializeField] private Color messageColor;
	[SerializeField] private Color backgroundColor;

	private int maxMessageLength = 10;

	private void Awake()
	{
		this.EnableTween(false);
	}

	public void SetMessageInfo(Solleren.Eagle.Network.GuildMessageInfo info)
	{
		if (info.Alert) {
			this.nameLabel.text = TextManager.GetString("CHAT_FEED_SENDER");
		} else {
			this.nameLabel.text = info.CharacterInfo.Name;
		}
		this.messageLabel.text = this.ConvertMessage(info.Message);
		this.UpdateColor(info.Alert);
		this.PlayTween();
	}

	/// <summary>
	/// Messages over 10 characters are cut to 10 and end in an ellipsis, so a 14-character message
	/// shows its first 10 and "…"; shorter ones pass unchanged.
	/// </summary>
	private string ConvertMessage(string message)
	{
		if (message.Length > this.maxMessageLength)
		{
			message = message.Substring(0, this.maxMessageLength);
			message += "…";
		}
		return message;
	}

	private void UpdateColor(bool isAlert)
	{
		this.nameLabel.color = isAlert ? feedNameColor : nameColor;
		this.messageLabel.color = isAlert ? feedMessageColor : messageColor;
		this.backgroundSprite.color = isAlert ? feedBackgroundColor : backgroundColor;
	}

	private void EnableTween(bool isEnable)
	{
		this.gameObject.SetActive(isEnable);
		this.tweenPosition.enabled = isEnable;
		this.tweenScale.enabled = isEnable;
	}

	public void PlayTween()
	{
		this.EnableTween(true);
	}
}
