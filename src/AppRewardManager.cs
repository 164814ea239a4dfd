using System;

/// <summary>
/// Rewards that another app of the maker hands over to this game.
/// </summary>
public static class AppRewardManager
{
	/// <summary>Raised when a handed-over reward has been given to the player.</summary>
	public static event Action onApplyReward;

	/// <summary>
	/// True while a handed-over reward is being given, false when none waits. The hand-over itself
	/// (the other app opening this one with a reward) is not in the game's code, so none waits.
	/// </summary>
	public static bool Confirm()
	{
		return false;
	}
}
