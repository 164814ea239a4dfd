/*
 * Holds each scene name as a string constant spelled exactly like the constant itself, so code can
 * name a scene without a bare literal.
 */
namespace UnityConstants
{
	/// <summary>
	/// The names of the game's scenes.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Const values are compiled into each caller, so a changed value reaches another assembly
		/// only when that assembly is rebuilt.
		/// </summary>
		public const string Title = "Title";
		public const string CharacterSelect = "CharacterSelect";
		public const string MainMenu = "MainMenu";
		public const string NightmareBreak = "NightmareBreak";
		public const string LockerRoom = "LockerRoom";
		public const string Composition = "Composition";
		public const string Gacha = "Gacha";
		public const string CourseSelect = "CourseSelect";
		public const string Guild = "Guild";
		public const string ReplayHoleSetSelect = "ReplayHoleSetSelect";
		public const string PresentBox = "PresentBox";
		public const string Closet = "Closet";
		public const string ItemShop = "ItemShop";
		public const string Event = "Event";
		public const string EventRanking = "EventRanking";
		public const string Ranking = "Ranking";
		public const string TeamEvent = "TeamEvent";
		public const string CodeInput = "CodeInput";
		public const string Config = "Config";
		public const string AvatarCustomize = "AvatarCustomize";
		public const string TradeShop = "TradeShop";
		public const string Trial = "Trial";
		public const string TrialEvent = "TrialEvent";
		public const string Nightmare = "Nightmare";
		public const string GolfCourse = "GolfCourse";
		public const string HoleSelect = "HoleSelect";
		public const string GachaPerformance = "GachaPerformance";
		public const string ReplayBattleMatching = "ReplayBattleMatching";
		public const string DriconEvent = "DriconEvent";
	}
}
