namespace Eagle
{
	/// <summary>
	/// How the golf course is played: the screen that opens a hole sets it before loading the course.
	/// </summary>
	public static class GameMode
	{
		public enum Type
		{
			SinglePlay,
			ReplayBattle,
			TrialStage,
			Nightmare,
			DriconEvent,
		}

		public static Type Current { get; set; }

		public static bool IsSinglePlay { get { return Current == Type.SinglePlay; } }
		public static bool IsReplayBattle { get { return Current == Type.ReplayBattle; } }
		public static bool IsTrialStage { get { return Current == Type.TrialStage; } }
		public static bool IsNightmare { get { return Current == Type.Nightmare; } }
		public static bool IsDriconEvent { get { return Current == Type.DriconEvent; } }
	}
}
