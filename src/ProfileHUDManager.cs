using Eagle.UI;
using UnityEngine;

/// <summary>
/// The profile panel over the 2D UI, one at a time: a character's profile, the player's own when no
/// id is given. What the panel shows (ProfileHUD) is not in the game's code.
/// </summary>
public static class ProfileHUDManager
{
	static GameObject panel;

	public static bool IsPanelVisible
	{
		get { return panel != null; }
	}

	public static void ShowPanel()
	{
		ShowPanel(WebAPIManager.GetInstance().CharacterInfo.Id);
	}

	public static void ShowPanel(int characterId)
	{
		if (panel == null)
		{
			panel = UIBehaviour.LoadChildUIFromPath(UIBehaviour.Find2DUiCamera(false), "UIs/ProfileUI/Profile HUD");
		}
	}

	public static void HidePanel()
	{
		if (panel != null)
		{
			Object.Destroy(panel);
			panel = null;
		}
	}
}
