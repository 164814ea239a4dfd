/*
 * Shows the logged-in character's name, set once on Awake, and its rank icon, which UpdateRankIcon
 * can refresh later; a click opens the profile panel without an id.
 */
using UnityEngine;
using CharacterInfo = Solleren.Eagle.Network.CharacterInfo;

public class ProfileButton : MonoBehaviour {
	[SerializeField]
	private UILabel nameLabel = null;
	[SerializeField]
	private UISprite rankIcon = null;

	void Awake() {
		CharacterInfo characterInfo = WebAPIManager.GetInstance().CharacterInfo;
		nameLabel.text = characterInfo.Name;
		UpdateRankIcon();
	}

	/// <summary>
	/// ユーザのランクアイコンを更新
	/// </summary>
	public void UpdateRankIcon() {
		CharacterInfo characterInfo = WebAPIManager.GetInstance().CharacterInfo;
		// The icon name is looked up in the rank table from the current rank.
		rankIcon.spriteName = PlayerRankTable.GetRankData( characterInfo.Rank ).GetIconName();
	}

	void OnClick() {
		ProfileHUDManager.ShowPanel();
	}
}
