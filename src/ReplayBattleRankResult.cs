using UnityEngine;

/// <summary>
/// The class (rank) after a battle: its icon and name, and the rank points before and after.
/// </summary>
public class ReplayBattleRankResult : MonoBehaviour
{
	public class ResultInfo
	{
		public int beforeRank;
		public int beforePoints;
		public int afterRank;
		public int afterPoints;
	}

	[SerializeField] private UISprite rankIconSprite;
	[SerializeField] private UILabel rankNameLabel;
	[SerializeField] private UILabel pointsLabel;
	[SerializeField] private UISlider pointsSlider;

	public void SetInfo(ResultInfo info)
	{
		var rankData = PlayerRankTable.GetRankData(info.afterRank);
		rankIconSprite.spriteName = rankData.GetIconName();
		rankNameLabel.text = info.afterRank == info.beforeRank ? rankData.name : PlayerRankTable.GetRankData(info.beforeRank).name + " > " + rankData.name;
		pointsLabel.text = string.Format("{0}pt > {1}pt", info.beforePoints, info.afterPoints);
		// A full gauge is 1000 points, as on the hole set select.
		pointsSlider.sliderValue = info.afterPoints / 1000f;
	}
}
