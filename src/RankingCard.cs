using UnityEngine;
using Solleren.Eagle.Network;

/// <summary>
/// A row of a ranking: the entity's rank, name and value. Within a team the entity is a member,
/// whose profile a tap opens.
/// </summary>
public class RankingCard : MonoBehaviour
{
	[SerializeField]
	UILabel rankLabel;
	[SerializeField]
	UILabel nameLabel;
	[SerializeField]
	UILabel valueLabel;

	int characterId;

	public void Setup(RankingEntityInfo entity, RANKING_TYPE type, RANKING_GROUP_TYPE group)
	{
		characterId = entity.EntityId;
		rankLabel.text = entity.Rank.ToString();
		nameLabel.text = entity.Name;
		valueLabel.text = entity.Value1.ToString();
	}

	void OnClick()
	{
		ProfileHUDManager.ShowPanel(characterId);
	}
}
