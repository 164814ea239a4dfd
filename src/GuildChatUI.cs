/*
 * Drives the guild chat panel. It fetches the guild's messages through the web API, builds them as
 * table rows with a separator before each new day, and slides the panel open and shut with tweens.
 * A lighter request fetches only the newest message and compares it with times and an id kept in
 * PlayerPrefs; from that it lights a "new" badge and may show the mini message window. The fetch
 * callbacks write guildId and the message list back into fields that later submits and layouts
 * read. Layout runs as a coroutine because the table's children must be placed first.
 */
using Solleren.UnityNetworking;
using Solleren.EditorExtensions;
using Solleren.Eagle.Network;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuildChatUI : MonoBehaviour
{ 
	public static readonly string chatUIPath = "UIs/GuildChatUI/2DParts/Chat Container";

	private readonly int firstPage = 0;
	/// <summary>
	/// Running counter for the names of rows built by ReloadMessages; it is reset to zero on each
	/// rebuild.
	/// </summary>
	private int lastMessageIndex = 0;
	private bool open = false;
	/// <summary>
	/// Null until Start or a fetch response sets it; OnChatMessageSubmit reads guildId.Value, so a
	/// submit needs one of them to have run first.
	/// </summary>
	private int? guildId = null;
	private int characterId;
	/// <summary>
	/// Messages from the last fetch, reversed from the order the response gave them; ReloadMessages
	/// builds rows in this order.
	/// </summary>
	private List<Solleren.Eagle.Network.GuildMessageInfo> guildMessages = null;
	/// <summary>
	/// Guards the first opening; after it is set, opening again reuses the built rows instead of
	/// fetching.
	/// </summary>
	private bool messagesInitialized = false;

	[SerializeField] private UITable messagesTable = null;
	[SerializeField] private UIDraggablePanel messagesPanel = null;
	[SerializeField] private UIInput messageInput = null;
	[SerializeField] private UIImageButton submitButton = null;
	[SerializeField] private MiniChatMessageWindow miniMessageWindow = null;
	[SerializeField] private GameObject chatDaySeparatorPrefab = null;
	[SerializeField] private GameObject playerMessagePrefab = null;
	[SerializeField] private GameObject othersMessagePrefab = null;
	[SerializeField] private GameObject alertsMessagePrefab = null;
	[SerializeField] private List<TweenPosition> positionTweens = null;
	[SerializeField] private TweenScale scaleTween = null;
	[SerializeField] private UIImageButton toggleButton = null;
	[SerializeField] private GameObject toggleButtonNew = null;

	private readonly float messagesWindowLeftMargin = 30;
	public int miniChatWindowCoolTime = 30;

	/// <summary>
	/// Newest message waiting for the mini window; it is cleared once shown, so each one pops up
	/// only once.
	/// </summary>
	private Solleren.Eagle.Network.GuildMessageInfo lastMessageInfo;

	/// <summary>
	/// Only a character in a guild gets its ids stored and a check for new messages; otherwise
	/// characterId stays zero.
	/// </summary>
	private void Start()
	{
		var userAPI = WebAPIManager.GetInstance();
		if (userAPI.CharacterInfo.GuildId.HasValue)
		{
			guildId = userAPI.CharacterInfo.GuildId;
			characterId = userAPI.CharacterInfo.Id;
			CheckNewMessages();
		}
	}

	public void ToggleChatWindow()
	{
		open = !open;
		foreach (var tween in positionTweens)
		{
			tween.Play(open);
		}
		scaleTween.Play(open);

		if (!messagesInitialized && open)
		{
			// Set at once, so that a reopening before the messages come fetches them no second time.
			messagesInitialized = true;
			OnReloadMessages();
		}

		// Opening or closing counts as having read the chat, so CheckNewMessages compares later
		// messages against this time.
		SetLastCheckTimestamp();

		toggleButtonNew.SetActive(false);
	}

	/// <summary>
	/// The sprites are swapped only once the tween has ended, so the button changes when the panel
	/// arrives; the collider then takes the scale tween's end scale as its size.
	/// </summary>
	public void OnToggleTweenFinished()
	{
		toggleButton.normalSprite  = open ? "Chat Close off" : "Chat Open off";
		toggleButton.hoverSprite   = toggleButton.normalSprite;
		toggleButton.target.spriteName = toggleButton.normalSprite;
		toggleButton.pressedSprite = open ? "Chat Close on" : "Chat Open on";
		toggleButton.target.spriteName = toggleButton.normalSprite;

		var boxCollider = toggleButton.GetComponent<BoxCollider>();
		boxCollider.size = scaleTween.scale;
	}

	public void OnReloadMessages()
	{
		// Rows are cleared before the guild check, so a character without a guild ends with an
		// empty table.
		ClearMessages();

		var userAPI = WebAPIManager.GetInstance();
		if (!userAPI.CharacterInfo.GuildId.HasValue)
		{
			Debug.LogWarning("[GUILD CHAT] Character does not belong to any guild. No chat will be displayed");
			return;
		}

		var api = userAPI.WebAPI;
		var task = api.Interface
			.ListOwnGuildMessagesAsync(characterId, firstPage)
			.OnComplete(t =>
			{
				if (t.IsCompleted)
				{
					guildId = t.Result.GuildId;
					guildMessages = t.Result.GuildMessages;
					guildMessages.Reverse();
					SetLastCheckTimestamp();
					StartCoroutine(ReloadMessages());
				}
			});
		api.StartTask(task, OnReloadMessages);
	}

	private void ClearMessages()
	{
		foreach (Transform child in messagesTable.children)
		{
			Destroy(child.gameObject);
		}
	}

	private IEnumerator ReloadMessages()
	{
		// Example: Screen.width 1030 with an adjustment of 0.5 gives (1030 - 30) × 0.5 = 500.
		var pixelSizeAdjustment = UIRoot.GetPixelSizeAdjustment(gameObject);
		var messagesWindowWidth = (Screen.width - messagesWindowLeftMargin) * pixelSizeAdjustment;

		messagesPanel.ResetPosition();

		var separatorList = new List<DaySeparator>();
		var messageList = new List<ChatMessage>();

		lastMessageIndex = 0;

		// Starts empty so the first message always gets a separator, as long as its DateStr is not
		// empty.
		var lastDay = string.Empty;
		foreach (var guildMessage in guildMessages)
		{
			if (lastDay != guildMessage.DateStr())
			{
				var daySeparator = NGUITools.AddChild(messagesTable.gameObject, chatDaySeparatorPrefab);
				// Separators and messages share one zero-padded counter, giving names like 0000,
				// 0001, 0002. Sorted by name, these stay in the order they were added, so each
				// separator stays ahead of its day's messages.
				daySeparator.name = string.Format("{0:D4}-Day Separator", this.lastMessageIndex++);
				lastDay = guildMessage.DateStr();

				var separator = daySeparator.GetComponent<DaySeparator>();
				separator.SetDate(lastDay);

				separatorList.Add(separator);
			}

			GameObject chatMessage = null;
			// Alerts take their own prefab even when this character sent them; the other rows
			// split on whether the sender's id is this character's.
			if (guildMessage.Alert)
			{
				chatMessage = NGUITools.AddChild(messagesTable.gameObject, alertsMessagePrefab);
			}
			else if (guildMessage.CharacterInfo.Id == characterId)
			{
				chatMessage = NGUITools.AddChild(messagesTable.gameObject, playerMessagePrefab);
			}
			else
			{
				chatMessage = NGUITools.AddChild(messagesTable.gameObject, othersMessagePrefab);
			}
			chatMessage.name = string.Format("{0:D4}-Chat Message", this.lastMessageIndex++);

			var message = chatMessage.GetComponent<ChatMessage>();
			// Each row gets ToggleChatWindow as its callback, so a row can toggle the panel.
			message.SetMessage(guildMessage, this.ToggleChatWindow);

			messageList.Add(message);
		}

		// The first wait lets the new rows settle before the table lays them out; the second lets
		// that layout settle before rows are centred and aligned to the width.
		yield return new WaitForEndOfFrame();
		messagesTable.Reposition();

		yield return new WaitForEndOfFrame();
		separatorList.ForEach(s => s.Centering(messagesWindowWidth));
		messageList.ForEach(m => m.Alignment(messagesWindowWidth));

		AdjustMessagesPanelPosition(messagesWindowWidth);

		var clipRange = messagesPanel.panel.clipRange;

		var bounds = NGUIMath.CalculateRelativeWidgetBounds(messagesTable.transform);
		var targetPos = messagesPanel.transform.localPosition;
		// x matches the offset set by AdjustMessagesPanelPosition. y is how far the content
		// overflows the clip: content 800 high in a clip 500 high gives 300, which springs the
		// view to the end of the table.
		targetPos.x = -clipRange.z;
		targetPos.y = bounds.size.y - clipRange.w;

		SpringPanel.Begin(messagesPanel.gameObject, targetPos, 13);

		messagesInitialized = true;
	}

	/// <summary>
	/// Moves the panel left by the window width and gives the clip that width, centred at half of
	/// it. With a width of 500, the panel sits at x -500 and the clip's centre is at 250.
	/// </summary>
	private void AdjustMessagesPanelPosition(float windowWidth)
	{
		this.messagesPanel.RestrictWithinBounds(true);

		var pos = this.messagesPanel.transform.localPosition;
		pos.x = -windowWidth;
		this.messagesPanel.transform.localPosition = pos;

		var range = this.messagesPanel.panel.clipRange;
		range.z = windowWidth;
		range.x = range.z / 2;
		this.messagesPanel.panel.clipRange = range;
	}

	public void OnChatMessageSubmit()
	{
		// Written on every submit, including empty ones that are then ignored.
		PlayerPrefsManager.SetDateTime(PlayerPrefsManager.CharacterKey.LastChatTime, DateTime.Now);

		var message = messageInput.text.Trim();
		// Blank input and the input's placeholder text are not sent.
		if (!string.IsNullOrEmpty(message) && message != this.messageInput.defaultText)
		{
			var userAPI = WebAPIManager.GetInstance();
			if (!userAPI.CharacterInfo.GuildId.HasValue)
			{
				Debug.LogWarning("[GUILD CHAT] Character does not belong to any guild. No chat will be displayed");
				return;
			}

			var api = userAPI.WebAPI;
			var task = api.Interface
				.CreateGuildMessageAsync(guildId.Value, characterId, message)
				.OnComplete(t =>
				{
					if (t.IsCompleted)
					{
						this.messageInput.text = this.messageInput.defaultText;
						OnReloadMessages();
					}
					this.submitButton.gameObject.SetActive(true);
				});

			// Hidden while the request is in flight so the text cannot be sent twice; the callback
			// above shows it again whatever the outcome.
			this.submitButton.gameObject.SetActive(false);
			api.StartTask(task, this.OnChatMessageSubmit);
		}
	}

	public void CheckNewMessages()
	{
		var userAPI = WebAPIManager.GetInstance();
		if (!userAPI.CharacterInfo.GuildId.HasValue)
		{
			Debug.LogWarning("[GUILD CHAT] Character does not belong to any guild. No chat will be displayed");
			return;
		}

		var api = userAPI.WebAPI;
		var task = api.Interface
			.LastOwnGuildMessageAsync(characterId)
			.OnComplete(t =>
			{
				if (t.IsCompleted)
				{
					this.guildId = t.Result.GuildId;
					// A null time leaves the badge as it is.
					if (t.Result.LastMessageTime != null) {
						var newLastTimestamp = DateTime.Parse(t.Result.LastMessageTime);
						var oldLastTimestamp = PlayerPrefsManager.GetDateTime(PlayerPrefsManager.CharacterKey.LastChatMessageTimestamp);

						// Only a message newer than the last time the chat was opened or loaded
						// counts as new.
						if (oldLastTimestamp < newLastTimestamp && this.toggleButtonNew != null)
						{
							var lastMessageId = PlayerPrefsManager.GetInt(PlayerPrefsManager.CharacterKey.LastMiniChatMessageId);
							// The pop-up is allowed only after the named tutorial step is done and
							// while no tutorial state machine runs.
							var available = TutorialManager.Instance.IsTutorialAchieved(TutorialStepID.GuideToTheHole3) && TutorialManager.Instance.Fsm == null;
							if (lastMessageId != t.Result.LastMessage.Id && available) {
								var coolTime  = PlayerPrefsManager.GetDateTime(PlayerPrefsManager.CharacterKey.LastMiniChatMessageCoolTimestamp);

								// Example: with a stored cool-down time of 12:00:00 and 30
								// seconds, a check at 12:00:20 shows no pop-up and one at 12:00:31
								// may.
								if (coolTime.AddSeconds(this.miniChatWindowCoolTime) < DateTime.Now) {
									var messageTime = PlayerPrefsManager.GetDateTime(PlayerPrefsManager.CharacterKey.LastMiniChatMessageTimestamp);
									// The cool-down restarts only when a mini message was shown
									// after the chat was last read.
									if (oldLastTimestamp < messageTime) {
										SetLastMiniChatMessageCoolTimestamp();
									}
									lastMessageInfo = t.Result.LastMessage;
									// In the main menu the message is kept but not shown, so a
									// later ShowMiniChatMessageWindow call can still show it.
									if (!Eagle.SceneSelector.IsMainMenu()) ShowMiniChatMessageWindow();
								}
							}
							// The badge shows for any new message, whether or not the pop-up
							// appeared.
							this.toggleButtonNew.SetActive(true);
						}
					}
				}
			});
		api.StartTask(task, this.CheckNewMessages);
	}

	public void ShowMiniChatMessageWindow()
	{
		// Storing the shown message's id and time stops CheckNewMessages from popping it up again.
		if (lastMessageInfo == null) return;
		this.miniMessageWindow.SetMessageInfo(lastMessageInfo);
		this.SetLastMiniChatMessageId(lastMessageInfo.Id);
		this.SetLastMiniChatMessageTimestamp();
		this.miniMessageWindow.PlayTween();
		lastMessageInfo = null;
	}


	private void SetLastCheckTimestamp()
	{
		PlayerPrefsManager.SetDateTime(PlayerPrefsManager.CharacterKey.LastChatMessageTimestamp, DateTime.Now);
	}

	private void SetLastMiniChatMessageTimestamp()
	{
		PlayerPrefsManager.SetDateTime(PlayerPrefsManager.CharacterKey.LastMiniChatMessageTimestamp, DateTime.Now);
	}

	private void SetLastMiniChatMessageCoolTimestamp()
	{
		PlayerPrefsManager.SetDateTime(PlayerPrefsManager.CharacterKey.LastMiniChatMessageCoolTimestamp, DateTime.Now);
	}
	private void SetLastMiniChatMessageId(int id)
	{
		PlayerPrefsManager.SetInt(PlayerPrefsManager.CharacterKey.LastMiniChatMessageId, id);
	}


	// Android
	public void OnAndroidBackButton(AndroidBackListener listener) {
		// Claims the back press so that HeaderUI, which checks this flag after asking the root,
		// skips its own fallback.
		listener.EventReceived = true;
		ToggleChatWindow();
	}
}
