using System.Collections.Generic;

/// <summary>
/// The results of the holes of the replay battle being played, hole by hole: the player's and the
/// opponent's scores against par.
/// </summary>
public class HoleResultInfo
{
	static readonly List<HoleResultInfo> results = new List<HoleResultInfo>();

	public int PlayerScore { get; private set; }
	public int EnemyScore { get; private set; }

	/// <summary>Empties the results, for a new battle.</summary>
	public static void Clear()
	{
		results.Clear();
	}

	public static void Add(int playerScore, int enemyScore)
	{
		results.Add(new HoleResultInfo { PlayerScore = playerScore, EnemyScore = enemyScore });
	}

	/// <summary>The scores of the holes played so far, added up.</summary>
	public static TotalData Total()
	{
		var total = new TotalData();
		foreach (var result in results)
		{
			total.PlayerScore += result.PlayerScore;
			total.EnemyScore += result.EnemyScore;
		}
		return total;
	}

	/// <summary>The scores of a battle: the lower wins.</summary>
	public class TotalData
	{
		public int PlayerScore;
		public int EnemyScore;

		public bool IsPlayerWin
		{
			get { return PlayerScore < EnemyScore; }
		}

		public bool IsDraw
		{
			get { return PlayerScore == EnemyScore; }
		}
	}
}
