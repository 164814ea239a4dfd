using System;

/// <summary>
/// Challenger encounters, checked at login and at home.
/// </summary>
public class ChallengerEncount
{
	public enum EncountCheckType
	{
		Login,
		Home,
	}

	static ChallengerEncount instance = new ChallengerEncount();

	public static ChallengerEncount Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// The encounter itself (its battle, dialog and reservation) comes with the main menu; until
	/// then no challenger appears.
	/// </summary>
	public void CheckEncount(EncountCheckType type, Action onEncount = null)
	{
	}
}
