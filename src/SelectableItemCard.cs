/*
 * Shows an equipment item as a card and decides whether it can be clicked, with separate rules for
 * the locker room and for the Normal and Enchant states. SetItemCommonInfo fills the shared
 * visuals and sets a starting selectability. SetItemParams then applies the selection number and
 * the Normal or Enchant rules through UpdateItemParams, which only works on the item already set.
 * The cover object and a warning sprite show when a card is not selectable. A click goes to
 * onClick or, if none is set, to the root object through SendMessage.
 */
using Solleren.Eagle.Network;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectableItemCard : Eagle.UI.UIBehaviour {
	[SerializeField]
	UISprite backGround;
	[SerializeField]
	UILabel costLabel;
	[SerializeField]
	UITexture itemIcon;
	[SerializeField]
	UILabel itemLvLabel;
	[SerializeField]
	GameObject itemLvMaxObj;
	[SerializeField]
	UISprite itemBg;
	[SerializeField]
	UISprite iconSlot;
	[SerializeField]
	UISprite iconLock;
	[SerializeField]
	UISprite iconRank;
	[SerializeField]
	UISprite iconBlank;
	[SerializeField]
	UISprite param1Icon;
	[SerializeField]
	UILabel param1Label;
	[SerializeField]
	GameObject param2Root;
	[SerializeField]
	UISprite param2Icon;
	[SerializeField]
	UILabel param2Label;
	[SerializeField]
	UISprite enchantIcon;
	[SerializeField]
	UILabel enchantLabel;
	[SerializeField]
	UITexture skillIcon;
	[SerializeField]
	UILabel skillLvLabel;
	[SerializeField]
	UISprite skillBg;
	[SerializeField]
	UISprite skillSelectRect;
	[SerializeField]
	UILabel sequenceNumberLabel;
	[SerializeField]
	UISprite sequenceNumberBg;
	[SerializeField]
	GameObject attachPointObject;
	[SerializeField]
	GameObject cover;
	[SerializeField]
	UISprite warning;
	[SerializeField]
	GameObject button;

	// カードボタン
	public GameObject CardButton {
		get {return this.button;}
	}

	// カードクリック時コールバック
	public Action<SelectableItemCard> onClick;

	// ロード済みアイコン名
	string loadIconName;
	// 武器開発が強化の場合はTrue
	Composition2HUD.eENCHANTSTATE state;
	/// <summary>
	/// This component is optional and is looked up in Awake; when present it is played for
	/// enchanted items and stopped for the rest.
	/// </summary>
	ItemParameterSwitcher itemParameterSwitcher;

	// アイテム情報
	public CharacterItemInfo ItemInfo { get; private set; }

	/// <summary>
	/// Zero or less means the card is not selected, so the number label is blanked and its
	/// background hidden.
	/// </summary>
	int selectNumber = 0;

	// レアリティごとの最大レベル
	Dictionary<int, int> maxLevelDict = new Dictionary<int, int>() {
		{5, 40},
		{6, 45}
	};

	/// <summary>
	/// This is the backing field for Selectable; writing through the property also shows or hides
	/// the cover.
	/// </summary>
	bool selectable = true;

	#region 外部呼出し用メソッド

	/// <summary>
	/// メインスロットに装着しているアイテムか調べます。
	/// </summary>
	/// <returns><c>true</c>, if main slot was equipped, <c>false</c> otherwise.</returns>
	public bool IsMainSlot() {
		// An index below zero means the item is in no main slot. Elsewhere in this class only main
		// index 0 counts as equipped, while any sub-slot index of zero or more does.
		return (this.GetIndexOfMainSlot() >= 0);
	}

	/// <summary>
	/// サブスロットに装着しているアイテムか調べます。
	/// </summary>
	/// <returns><c>true</c>, if sub slot was equipped, <c>false</c> otherwise.</returns>
	public bool IsSubSlot() {
		return (this.GetIndexOfSubSlot() >= 0);
	}

	/// <summary>
	/// アイテムを装着しているスロットを調べます。
	/// </summary>
	/// <returns><c>true</c>, if equipped was ised, <c>false</c> otherwise.</returns>
	public bool IsEquipped() {
		return this.IsMainSlot() || this.IsSubSlot();
	}

	/// <summary>
	/// 選択番号
	/// </summary>
	public int SelectNumber {
		get {return this.selectNumber;}
		// Setting this also updates the sequence label and its background, not just the stored
		// number.
		set {this.UpdateSelectNumber(value); }
	}

	void Awake() {
		this.itemParameterSwitcher = gameObject.GetComponent<ItemParameterSwitcher>();
	}

	void UpdateSelectNumber(int number) {
		this.selectNumber = number;
		// For example, 3 shows the background with the text "3", while 0 hides the background and
		// clears the text.
		this.sequenceNumberBg.enabled = this.selectNumber > 0;
		this.sequenceNumberLabel.text = (this.selectNumber > 0) ? this.selectNumber.ToString() : string.Empty;
	}

	// カードをクリックできるか
	public bool Selectable {
		get { return this.selectable; }

		set {
			this.selectable = value;
			// The cover is shown while the card is not selectable, which visually blocks it.
			this.cover.SetActive(!value);
		}
	}

	#endregion

	#region MonoBehaviours

	public void OnClickSelectableItemCard() {
		// Cards that are not selectable ignore clicks entirely.
		if (!this.Selectable) return;
		if (this.onClick != null) {
			this.onClick(this);
		}
		else {
			// As a fallback, the root object's OnClickSelectableItemCard receives the item info
			// rather than this card.
			this.transform.root.SendMessage("OnClickSelectableItemCard", ItemInfo);
		}
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Fills the card the same way as SetSelectableItemCard, then hides the slot marker, lock icon,
	/// attach-point object, cover and warning so that only the item itself is shown.
	/// </summary>
	public void SetSelectableItemCardOnProfile(CharacterItemInfo characterItem){
		this.SetSelectableItemCard (characterItem);

		this.iconSlot.gameObject.SetActive (false);
		this.iconLock.gameObject.SetActive (false);
		this.attachPointObject.SetActive (false);
		this.cover.SetActive (false);
		this.warning.gameObject.SetActive (false);
	}

	/// <summary>
	/// アイテムのカードを設定
	/// </summary>
	/// <param name="characterItem">アイテムの情報</param>
	public void SetSelectableItemCard(CharacterItemInfo characterItem) {

		// アイテムデータが存在しなかったら戻ります
		if (!this.SetItemCommonInfo(characterItem)) {
			return;
		}
		
		// Passes the same item to the InstantiateItemDetailDialog on the button.
		this.button.GetComponent<InstantiateItemDetailDialog> ().SetItemDetailInfo (characterItem);
	}

	/// <summary>
	/// サブパネル用アイテムのカードを設定する
	/// </summary>
	/// <param name="characterItem">Character item.</param>
	public void SetSelectableSubItemCard(CharacterItemInfo characterItem) {

		// アイテムデータが存在しなかったら戻ります
		if (!this.SetSubItemCommonInfo(characterItem)) {
			return;
		}
		
		this.button.GetComponent<InstantiateItemDetailDialog> ().SetItemDetailInfo (characterItem);
	}

	/// <summary>
	/// アイテムのパラメーターを設定
	/// </summary>
	/// <param name="characterItem">アイテムの情報</param>
	/// <param name="selectedIndex">進化・強化のベースアイテムに選択された番号</param>
	/// <param name="baseSkillCode">進化・強化のベースアイテムのスキルコード</param>
	/// <param name="isBaseSelecting">ベースアイテム選択モードか</param>
	/// <param name="costOver">ベースアイテム選択モードの時に、コストが足りない</param>
	public void SetItemParams(CharacterItemInfo characterItem, int selectedIndex, int baseSkillCode, bool isBaseSelecting,
		bool costOver, Composition2HUD.eENCHANTSTATE state = Composition2HUD.eENCHANTSTATE.Normal,
		int baseLevel = -1, int baseRarity = -1) {


		// アイテムデータが存在しなかったら戻ります
		if (!this.SetItemCommonInfo(characterItem)) {
			return;
		}

		// SetItemCommonInfo has just set ItemInfo to characterItem, so the Id check inside
		// UpdateItemParams passes on this path.
		this.UpdateItemParams(characterItem, selectedIndex, baseSkillCode, isBaseSelecting, costOver, state, baseLevel, baseRarity);
		this.button.GetComponent<InstantiateItemDetailDialog> ().SetItemDetailInfo (characterItem);
	}

	/// <summary>
	/// アイテムのパラメーターだけ更新する
	/// 
	/// アイテムスロットのアイコンを決っている場合は、更新失敗し戻ります。
	/// </summary>
	/// <param name="characterItem">アイテムの情報</param>
	/// <param name="selectedIndex">進化・強化のベースアイテムに選択された番号</param>
	/// <param name="baseSkillCode">進化・強化のベースアイテムのスキルコード</param>
	/// <param name="isBaseSelecting">ベースアイテム選択モードか</param>
	/// <param name="costOver">ベースアイテム選択モードの時に、コストが足りない</param>
	public bool UpdateItemParams(CharacterItemInfo characterItem, int selectedIndex, int baseSkillCode, bool isBaseSelecting,
		                              bool costOver, Composition2HUD.eENCHANTSTATE state = Composition2HUD.eENCHANTSTATE.Normal,
		                              int baseLevel = -1, int baseRarity = -1) {
		// The method refuses to update a card that shows a different item and returns false so the
		// caller can tell.
		if (this.ItemInfo.Id != characterItem.Id) {
			return false;
		}

		// This goes through the property so that the sequence label and background update too.
		this.SelectNumber = selectedIndex;
		// The state is stored so that UpdateAttachPointUI can skip its update while in Enchant
		// state.
		this.state = state;

		ITEM_DATA _itemData       = characterItem.GetItemData ();
		SKILL_DATA _skillData     = null;

		// スキル情報とスキルレベル
		if (_itemData.skillCode > 0) {
			// Skill data is looked up only for items with a positive skill code; otherwise the
			// skill display is cleared below.
			_skillData = characterItem.GetSkillData();
		}

		if (_skillData != null) {
			this.skillIcon.enabled = true;

			ImageLoader.LoadSkillIcon(_skillData.SpriteName, this.skillIcon);
			this.skillLvLabel.text = characterItem.SkillLevel.ToString();
			// The highlight marks a skill that matches the base item's skill code, and only when
			// not in base-selection mode.
			this.skillSelectRect.enabled = (!isBaseSelecting && _itemData.skillCode == baseSkillCode);
		} else {
			this.skillIcon.enabled = false;
			this.skillLvLabel.text = string.Empty;
			this.skillSelectRect.enabled = false;
		}

		// In Normal state only the conditions below turn selection off; if none of them applies,
		// the Selectable value set by SetItemCommonInfo stays.
		if (state == Composition2HUD.eENCHANTSTATE.Normal) {
			this.warning.enabled = false;

			// Outside base selection, locked items are not selectable.
			if (!isBaseSelecting && ItemInfo.Locked) {
				Selectable = false;
			} else if (!isBaseSelecting && (this.GetIndexOfMainSlot() == 0 || this.GetIndexOfSubSlot() >= 0)) {
				Selectable = false;
			} else if (costOver && selectedIndex <= 0) {
				// A cost shortfall only blocks cards that are not yet numbered (selectedIndex 0 or
				// less), so cards already chosen keep their selectability.
				Selectable = false;

				this.warning.enabled = true;
				this.warning.spriteName = "Non Gold";
			}
		}
		else if (state == Composition2HUD.eENCHANTSTATE.Enchant) {
			// Enchant state: items below rarity 5 are never selectable, and the method returns
			// true early, skipping every check below.
			this.warning.enabled = false;
			// ノーマルではなく強化の場合
			if (_itemData.rarity < 5) {
				// ゴールドより下のレアリティのためできない
				Selectable = false;
				return true;
			}

			// When picking the base item, a cost shortfall shows Non Gold; otherwise CheckMaxLevel
			// requires the item to be at its rarity's maximum level.
			if (isBaseSelecting) {
				if (costOver) {
					// コストが足りない
					this.NonGold();
				} else {
					// こちらがメインになる
					this.CheckMaxLevel(_itemData, characterItem);
				}
			} else {
				// こちらがサブになる
				if (this.GetIndexOfMainSlot() == 0 || this.GetIndexOfSubSlot() >= 0) {
					// For a non-base pick, the item must be unequipped, match baseRarity and be
					// unlocked, and it must fit the cost unless it is already numbered.
					Selectable = false;
				} else if (baseRarity != _itemData.rarity) {
					// レアリティが違う
					Selectable = false;
				} else if (characterItem.Locked) {
					// ロックされてる
					Selectable = false;
				} else if (costOver && selectedIndex <= 0) {
					// コストが足りない
					this.NonGold();
				}


			}
		}
		return true;
	}

		/// <summary>
		/// Takes the maximum level for the rarity from maxLevelDict (5 gives 40, 6 gives 45). A
		/// rarity not in the table leaves maxLevel at 0, so a level of 0 or more never triggers the
		/// error. For example, rarity 5 at level 38 is below 40 and gets Non Lv.
		/// </summary>
		void CheckMaxLevel(ITEM_DATA itemData, CharacterItemInfo characterItemInfo) {
		int maxLevel;
		this.maxLevelDict.TryGetValue(itemData.rarity, out maxLevel);

		if (characterItemInfo.Level < maxLevel) {
			this.LevelError();
		}
	}

	// コストが足りない
	void NonGold() {
		this.Selectable = false;
		this.warning.enabled = true;
		this.warning.spriteName = "Non Gold";
	}
	// レベルが足りない
	void LevelError() {
		this.Selectable = false;
		this.warning.enabled = true;
		this.warning.spriteName = "Non Lv";
	}

	// 装着できるか確認する
	void CheckEquipable() {
		// Items already equipped (main index 0 or any sub slot) stay selectable without asking the
		// locker HUD.
		if (this.GetIndexOfMainSlot() == 0 || this.GetIndexOfSubSlot() >= 0) {
			// 現在装着しているアイテム
			this.Selectable = true;
		} else {

			// 装着できるか
			var result = this.transform.root.GetComponent<NewLockerHUD>().CanEquip(this.ItemInfo);
			// This needs a NewLockerHUD on the root object. Not enough cost shows Non Cost, not
			// enough slots only disables the card, and any other result enables it.
			switch (result) {
			case NewLockerHUD.EquipResult.NotEnoughCost:
				this.Selectable = false;
				this.warning.enabled = true;
				this.warning.spriteName = "Non Cost";
				break;
			case NewLockerHUD.EquipResult.NotEnoughSlot:
				this.Selectable = false;
				break;
			default:
				this.Selectable = true;
				break;
			}
		}
	}

	// アイテムのアイコンを変更
	void ChangeActive(bool active) {
		// The icon is loaded only when active is true; a false value leaves the current icon as it
		// is.
		if (active) {
			this.LoadItemIcon();
		}
	}

	// アイテムの情報からアイコンをロードする
	void LoadItemIcon() {
		// Does nothing when there is no item or the item has no data.
		if (this.ItemInfo == null || this.ItemInfo.GetItemData() == null) {
			return;
		}

		var iconPath = this.ItemInfo.GetItemData().iconPath;
		// loadIconName remembers the last path requested, so the same icon is not loaded twice in
		// a row.
		if (this.loadIconName == iconPath) {
			return;		// ロード済みと判定
		}

		this.loadIconName = iconPath;
		ImageLoader.LoadItemIcon(iconPath, this.itemIcon);
	}

	// アイテム情報の設定の共通する部分
	// アイテムを持っていない場合は戻ります
	bool SetItemCommonInfo(CharacterItemInfo characterItem) {
		// ItemInfo is assigned before the null check, so a null argument clears the stored item as
		// well as hiding the card.
		this.ItemInfo = characterItem;
		if (this.ItemInfo == null) {
			gameObject.SetActive(false);
			return false;
		}

		this.warning.enabled = false;

		// The slot marker and the attach-point sprite start hidden; the marker is turned back on
		// at the end for equipped items.
		this.iconSlot.enabled = false;
		attachPointObject.GetComponent<UISprite> ().enabled = false;
		gameObject.SetActive(true);

		ITEM_DATA _itemData     = this.ItemInfo.GetItemData ();

		// アイテムが装着できるか
		if (Eagle.SceneSelector.IsLockerRoom ()) {
			// In the locker room selectability comes from CheckEquipable; elsewhere every filled
			// card starts out selectable.
			this.CheckEquipable ();
		} else {
			this.Selectable = true;
		}

		SKILL_DATA _skillData = null;
		if (_itemData.skillCode > 0) {
			// Unlike UpdateItemParams, this looks up the skill data by passing the item's skill
			// code.
			_skillData = this.ItemInfo.GetSkillData (_itemData.skillCode);
		}

		this.backGround.enabled = true;
		this.costLabel.text     = _itemData.cost.ToString ();

		// The icon is loaded now only if EnableInCamera.Check passes. This path requires the
		// component, whereas SetSubItemCommonInfo also handles it being absent.
		var enableInCamera = this.GetComponent<EnableInCamera>();
		if (enableInCamera.Check()) {
			this.LoadItemIcon();
		}

		// アイテムレベル
		if (!this.ItemInfo.IsFixedLevelItem () && this.ItemInfo.IsMaxLevel ()) {
			// A non-fixed item at max level shows the max marker instead of the level label. Any
			// other item shows "Lv" plus its level, for example "Lv12" for level 12.
			if (this.itemLvMaxObj != null) {
				this.itemLvMaxObj.SetActive (true);
			}
			this.itemLvLabel.gameObject.SetActive (false);
		} else {
			if (this.itemLvMaxObj != null) {
				this.itemLvMaxObj.SetActive (false);
			}

			this.itemLvLabel.gameObject.SetActive (true);
			this.itemLvLabel.text = "Lv" + ItemInfo.Level.ToString ();
		}

		this.itemBg.spriteName    = this.ItemInfo.GetIconBackgroundSpriteName();
		this.iconLock.enabled     = this.ItemInfo.Locked;
		// For example, rarity 5 gives the sprite name "Icon Rare5".
		this.iconRank.spriteName  = string.Format ("Icon Rare{0}", _itemData.rarity);

		this.param1Icon.spriteName = this.ItemInfo.GetMainParamIconName ();
		this.param1Label.text      = this.ItemInfo.GetMainParam ().ToString ();
		// The blank icon stays only when neither a sub parameter nor a skill is shown; both
		// branches below can turn it off.
		this.iconBlank.enabled     = true;
		// サブパラメーター関連
		if(this.ItemInfo.HasSubParam)
		{
			this.param2Root.SetActive (true);

			this.param2Icon.spriteName 	= this.ItemInfo.GetSubParamIconName ();
			this.param2Label.text      	= this.ItemInfo.GetSubParam ().ToString ();
			this.iconBlank.enabled     	= false;

		}else
		{
			this.param2Root.SetActive (false);
		}

		// スイッチ
		if (this.ItemInfo.Enchanted ()) {
			// Enchanted items show their enchant value and icon, and the switcher is played if
			// present; for other items it is stopped.
			this.enchantLabel.text     	= this.ItemInfo.GetEnchantParam ().ToString ();
			this.enchantIcon.spriteName = this.ItemInfo.GetEnchantParamIconName ();

			if (this.itemParameterSwitcher != null) {
				this.itemParameterSwitcher.Play ();
			}
		} else {
			if (this.itemParameterSwitcher != null) {
				this.itemParameterSwitcher.Stop ();
			}
		}

		// スキル画像、スキル
		if (_skillData != null) {
			this.skillIcon.enabled = true;

			ImageLoader.LoadSkillIcon (_skillData.SpriteName, this.skillIcon); // スキル画像設定

			this.skillLvLabel.text  = ItemInfo.SkillLevel.ToString (); // スキルレベル
			this.skillBg.enabled    = true;
			this.iconBlank.enabled  = false;

		} else {
			this.skillIcon.enabled  = false;
			// Loading "non" replaces any skill icon left in this texture by a previous item.
			ImageLoader.LoadSkillIcon("non", this.skillIcon); // スキル画像設定 
			this.skillLvLabel.text  = string.Empty;
			this.skillBg.enabled    = false;
		}

		// 選択番号をリセット
		this.sequenceNumberLabel.text = string.Empty;
		// This only resets the display, and the selectNumber field keeps its old value.
		// SetItemParams sets the number again through UpdateItemParams.
		this.sequenceNumberBg.enabled = false;    
		this.skillSelectRect.enabled = false;

		// 装着箇所を表示する
		if (this.GetIndexOfMainSlot () == 0) {
			// The "Main" marker appears only for main index 0, and any sub index shows "Sub1"
			// whatever its value.
			this.iconSlot.enabled = true;
			this.iconSlot.spriteName = "Main";
		} else if( this.GetIndexOfSubSlot () >= 0) {
			this.iconSlot.enabled = true;
			this.iconSlot.spriteName = "Sub1";
		}

		return true;
	}

	/// <summary>
	/// サブパネル用アイテム情報の設定
	/// </summary>
	/// <returns><c>true</c>, if sub item common info was set, <c>false</c> otherwise.</returns>
	/// <param name="characterItem">Character item.</param>
	bool SetSubItemCommonInfo(CharacterItemInfo characterItem){
		// A lighter fill for the sub panel that sets only the icon, background and rarity sprite;
		// selectability and parameters are not touched.
		this.ItemInfo = characterItem;
		if (this.ItemInfo == null) {
			gameObject.SetActive (false);
			return false;
		}

		gameObject.SetActive (true);

		ITEM_DATA _itemData = this.ItemInfo.GetItemData ();

		var enableInCamera = this.GetComponent<EnableInCamera>();

		// Without an EnableInCamera component, the icon is loaded immediately.
		if (enableInCamera == null) {
			this.LoadItemIcon ();
		} else if (enableInCamera.Check()) {
			this.LoadItemIcon ();
		}

		this.itemBg.spriteName = characterItem.GetIconBackgroundSpriteName();
		this.iconRank.spriteName  = string.Format ("Icon Rare{0}", _itemData.rarity);

		return true;
	}

	/// <summary>
	/// 装着箇所の添え字を取得
	/// </summary>
	/// <returns>装着箇所の添え字</returns>
	int GetIndexOfMainSlot() {
		if (Eagle.SceneSelector.IsLockerRoom ()) {
			// In the locker room the index comes from NewLockerHUD using the item's attach point;
			// elsewhere it comes from the item itself. Both need ItemInfo to be set.
			return NewLockerHUD.IndexOfMainSlotItem (this.ItemInfo, (ATTACH_POINT)	this.ItemInfo.GetItemData ().attachPoint);
		} else {
			return ItemInfo.IndexOfMainSlotItem ();
		}
	}

	/// <summary>
	/// サブスロット装着した場合の選択した箇所の添え字を取得する
	/// </summary>
	/// <returns>サブスロットに装着箇所の添え字</returns>
	int GetIndexOfSubSlot() {
		if (Eagle.SceneSelector.IsLockerRoom ()) {
			return NewLockerHUD.IndexOfSubSlotItem (this.ItemInfo, (ATTACH_POINT)	this.ItemInfo.GetItemData ().attachPoint);
		} else {
			return ItemInfo.IndexOfSubSlotItem ();
		}
	}

	/// <summary>
	/// 装着箇所を表示を更新する
	/// </summary>
	/// <param name="attachPoint">Attach point.</param>
	public void UpdateAttachPointUI(int attachPoint) {
		// In Enchant state the attach-point marker is left unchanged.
		if (this.state == Composition2HUD.eENCHANTSTATE.Enchant) {
			// 強化選択するとき、装着箇所は更新しない
			return;
		}

		// The marker shows only when the given attach point equals the item's own attach point.
		bool isSettingPosition = (attachPoint == ItemInfo.GetItemData().attachPoint);
		attachPointObject.GetComponent<UISprite>().enabled = isSettingPosition;
	}
	#endregion
}
