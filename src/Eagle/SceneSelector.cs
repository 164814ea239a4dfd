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

		public static void LoadCourseSelect()
		{
			Application.LoadLevel(Scenes.CourseSelect);
		}

		public static void LoadHoleSelect()
		{
			Application.LoadLevel(Scenes.HoleSelect);
		}

		public static void LoadGolfCourseScene()
		{
			Application.LoadLevel(Scenes.GolfCourse);
		}

		public static void LoadLockerRoom()
		{
			Application.LoadLevel(Scenes.LockerRoom);
		}
	}
}
