using UnityEngine;

/// <summary>
/// The issue of a battle: the player's and the opponent's total scores and who won.
/// </summary>
public class ReplayBattleIssue : MonoBehaviour
{
	[SerializeField] private UILabel playerScoreLabel;
	[SerializeField] private UILabel enemyScoreLabel;
	[SerializeField] private UISprite resultSprite;

	/// <summary>The issue of the replay battle's holes played.</summary>
	private void SetInfo()
	{
		SetInfo(HoleResultInfo.Total());
	}

	public void SetInfo(HoleResultInfo.TotalData totalData)
	{
		playerScoreLabel.text = totalData.PlayerScore.ToString("+0;-0;0");
		enemyScoreLabel.text = totalData.EnemyScore.ToString("+0;-0;0");
		resultSprite.spriteName = AvatarAnimation.GetBattleResultAnimationStateID(totalData).ToString();
	}
}
