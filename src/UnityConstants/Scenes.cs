namespace UnityConstants
{
	/// <summary>
	/// The names of the game's scenes.
	/// </summary>
	public static class Scenes
	{
		public const string Title = "Title";
		public const string CharacterSelect = "CharacterSelect";
		public const string MainMenu = "MainMenu";
		public const string NightmareBreak = "NightmareBreak";
		public const string ItemShop = "ItemShop";
		public const string TradeShop = "TradeShop";
	}
}
