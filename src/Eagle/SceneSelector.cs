using UnityConstants;
using UnityEngine;

namespace Eagle
{
	/// <summary>
	/// Loads the game's scenes.
	/// </summary>
	public static class SceneSelector
	{
		public static void LoadTitle()
		{
			Application.LoadLevel(Scenes.Title);
		}

		public static void LoadCharacterSelect()
		{
			Application.LoadLevel(Scenes.CharacterSelect);
		}

		public static void LoadMainMenu()
		{
			Application.LoadLevel(Scenes.MainMenu);
		}

		public static void LoadNightmareBreak()
		{
			Application.LoadLevel(Scenes.NightmareBreak);
		}

		/// <summary>The item shop, opened on the mode's tab (ShopHUD reads it as "ShopMode").</summary>
		public static void LoadItemShop(ShopHUD.Mode mode, object option = null)
		{
			SharedObjectManager.Register("ShopMode", mode);
			Application.LoadLevel(Scenes.ItemShop);
		}

		public static void LoadTradeShop()
		{
			Application.LoadLevel(Scenes.TradeShop);
		}
	}
}
