using Eagle.UI;
using UnityEngine;

/// <summary>
/// The contact form: opens it over the 2D UI with the player's name and team, keeps the type and
/// text that the player gives, marks the fields that are not filled in as they should be, and hands
/// the mail to the device's mail view.
/// </summary>
public static class ContactHUDManager
{
	public const int contentTextMaxLegnth = 500;

	static ContactHUD contactHUD;
	static string contactType;
	static string contactText = string.Empty;

	public static void ShowPanel()
	{
		if (contactHUD != null) return;
		contactType = null;
		contactText = string.Empty;
		contactHUD = UIBehaviour.LoadChildUIFromPath(UIBehaviour.Find2DUiCamera(false), "UIs/ContactUI/Contact HUD").GetComponent<ContactHUD>();
		contactHUD.SetPresetTexts(WebAPIManager.GetInstance().CharacterInfo.Name, TeamName(), TypeText(), contactText);
	}

	public static void HidePanel()
	{
		if (contactHUD == null) return;
		Object.Destroy(contactHUD.gameObject);
		contactHUD = null;
	}

	public static void SetContextType(string type)
	{
		contactType = type;
		UpdateContextType();
	}

	/// <summary>A type not chosen yet turns its field pink.</summary>
	public static void UpdateContextType()
	{
		contactHUD.SetContentTypeWithSatisfy(TypeText(), contactType != null);
	}

	/// <summary>An empty text, or one over the limit, turns its field pink.</summary>
	public static void SetContextText(string text)
	{
		contactText = text;
		contactHUD.SetContentTextWithSatisfy(text, text.Length > 0 && text.Length <= contentTextMaxLegnth);
	}

	/// <summary>
	/// 1 when the mail view opened; 0 when the type or the text is missing; else the text's length,
	/// which is over the limit.
	/// </summary>
	public static int OpenMailView()
	{
		UpdateContextType();
		SetContextText(contactText);
		if (contactType == null || contactText.Length == 0) return 0;
		if (contactText.Length > contentTextMaxLegnth) return contactText.Length;

		var webAPIManager = WebAPIManager.GetInstance();
		string body = string.Format("{0}\n\nID: {1}\n{2}\n{3}\n{4} {5}", contactText, webAPIManager.UserInfo.Id,
			webAPIManager.CharacterInfo.Name, TeamName(), VersionLabel.version, Solleren.Eagle.Network.UserInfo.DeviceInfo);
		Application.OpenURL(UrlManager.GetUrl("CONTACT_MAIL") + "?subject=" + System.Uri.EscapeDataString(contactType) + "&body=" + System.Uri.EscapeDataString(body));
		return 1;
	}

	/// <summary>The player's team as the client keeps it (from the team screen this session), else empty.</summary>
	static string TeamName()
	{
		var guildId = WebAPIManager.GetInstance().CharacterInfo.GuildId;
		var guild = guildId.HasValue ? Solleren.Eagle.Network.GuildInfo.GetCachedGuildInfo(guildId.Value) : null;
		return guild == null ? string.Empty : guild.Name;
	}

	static string TypeText()
	{
		return contactType ?? TextManager.GetString("CONTACT_TYPE_DEFAULT");
	}
}
