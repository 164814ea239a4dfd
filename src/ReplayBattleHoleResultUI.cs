using Eagle;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The result of a replay battle's hole: the player's and the opponent's scores and who won it. A
/// tap goes on to the next hole, or after the last to the battle's result.
/// </summary>
public class ReplayBattleHoleResultUI : MonoBehaviour
{
	[SerializeField] private UILabel playerScoreLabel;
	[SerializeField] private UILabel enemyScoreLabel;
	[SerializeField] private UISprite resultSprite;

	private bool isLastHole;
	private bool isWaitingTouch;

	public void ShowReplayBattleResult(HoleRecord holeRecord, bool isLastHole)
	{
		this.isLastHole = isLastHole;
		var holeInfo = SharedObjectManager.Get<CharacterHoleInfo>();
		playerScoreLabel.text = holeRecord.GetScore().ToString("+0;-0;0");
		// Played alone, the record is the player's own and there is no one to win against.
		if (holeInfo.PlayRecordInfo.CharacterId == WebAPIManager.GetInstance().UserInfo.SelectedCharacterId)
		{
			enemyScoreLabel.text = "-";
			resultSprite.spriteName = string.Empty;
		}
		else
		{
			var result = holeInfo.PlayRecordInfo.ToTotalData(holeRecord);
			HoleResultInfo.Add(result.PlayerScore, result.EnemyScore);
			enemyScoreLabel.text = result.EnemyScore.ToString("+0;-0;0");
			resultSprite.spriteName = AvatarAnimation.GetBattleResultAnimationStateID(result).ToString();
		}
		if (!isWaitingTouch)
		{
			NGUITools.FindInParents<GolfCourseHUD>(gameObject).AddFirstTouchScreenEventReceiver(OnTouchScreenToNext);
		}
		isWaitingTouch = true;
	}

	private void OnTouchScreenToNext()
	{
		if (!isWaitingTouch || !gameObject.activeInHierarchy)
		{
			return;
		}
		isWaitingTouch = false;
		SendMessageUpwards(isLastHole ? "ShowReplayBattleResultDialog" : "ReplayBattleStartNextHole");
	}
}
