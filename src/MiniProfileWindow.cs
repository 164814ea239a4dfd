/*
 * Small profile panel whose open state is simply whether its object is active. UpdateInfo stores
 * the shown character's id, colours the profile button blue for the player's own character and
 * green for others, hides the last login time for one's own, and fills six parameter labels from
 * an EquipmentAttributeCalculator. The profile button opens the full profile for the stored id.
 */
using UnityEngine;
using Solleren.Eagle.Network;
using CharacterInfo = Solleren.Eagle.Network.CharacterInfo;

public class MiniProfileWindow : MonoBehaviour {
	[SerializeField]
	private NumberAnimation totalParamLabel = null,
		skillPowerParamLabel = null,
		powerParamLabel = null,
		spinParamLabel = null,
		controlParamLabel = null,
		stabilityParamLabel = null;
	[SerializeField]
	private UILabel profileButtonNameLabel = null;
	[SerializeField]
	private UISprite profileButtonBgSprite = null;
	[SerializeField]
	private UILabel lastLoginTimeLabel = null;

	/// <summary>
	/// Holds the id from the latest UpdateInfo; the profile button uses it.
	/// </summary>
	int characterId;
	static readonly Color32 myProfileBg = new Color32(0, 131, 203, 255),
		otherProfileBg = new Color32(12, 173, 11, 255);

	/// <summary>
	/// Compared with the logged-in character on every read.
	/// </summary>
	bool IsMyProfile {
		get {
			return WebAPIManager.GetInstance().CharacterInfo.Id == characterId;
		}
	}
	public bool IsOpen {
		get {
			return gameObject.activeInHierarchy;
		}
	}

	/// <summary>
	/// ミニプロフィールを開く
	/// </summary>
	/// <param name="characterInfo">キャラクター情報</param>
	public void Open( CharacterInfo characterInfo, CharacterEquipmentInfo equipmentInfo ) {
		// The window is activated first, then filled.
		gameObject.SetActive( true );
		UpdateInfo( characterInfo, equipmentInfo );
	}

	public void Close() {
		gameObject.SetActive( false );
	}

	/// <summary>
	/// ミニプロフィールのキャラクタ情報更新
	/// </summary>
	public void UpdateInfo( CharacterInfo characterInfo, CharacterEquipmentInfo equipmentInfo ) {
		characterId = characterInfo.Id;

		profileButtonBgSprite.color = IsMyProfile ? myProfileBg : otherProfileBg;
		profileButtonNameLabel.text = characterInfo.Name;
		// The player's own last login time is left blank.
		lastLoginTimeLabel.text = IsMyProfile ? string.Empty : characterInfo.LastLoginTime;

		var calculator = new EquipmentAttributeCalculator();
		calculator.UpdateAttributes(equipmentInfo);
		totalParamLabel.text = calculator.TotalParam.ToString();
		skillPowerParamLabel.text = calculator.SkillPower.ToString();
		powerParamLabel.text = calculator.Power.ToString();
		spinParamLabel.text = calculator.Spin.ToString();
		controlParamLabel.text = calculator.Control.ToString();
		stabilityParamLabel.text = calculator.Stability.ToString();
	}

	/// <summary>
	/// プロフィールボタン押下
	/// </summary>
	private void OnClickProfileButton() {
		ProfileHUDManager.ShowPanel( characterId );
	}

	/// <summary>
	/// プロフィールウィンドウを閉じるボタン押下
	/// </summary>
	private void OnClickCloseButton() {
		Close();
	}
}
