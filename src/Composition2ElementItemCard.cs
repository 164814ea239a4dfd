/*
 * Draws one material item card from a CompositionItem. Awake caches the child widgets.
 * SetItemParams fills the badges, icon and level, and marks whether the material matches the base
 * item's skill or attach point. OnClick tells the parent objects to switch to material selection
 * and scroll to this item.
 */
using UnityEngine;

public class Composition2ElementItemCard : MonoBehaviour {

	UISprite bgSpr;
	UISprite lockSpr;
	UISprite rareSpr;
	UISprite slotSpr;
	UITexture iconTex;
	UILabel lvLabel;
	UISprite markSpr; // Skill Mark
	GameObject button;

	GameObject bonusUI;

	GameObject lvMaxObj;

	/// <summary>
	/// Kept from the last SetItemParams call so OnClick can report which item the card shows.
	/// </summary>
	CompositionItem compositionItem;

	void Awake ()
	{
		bgSpr = transform.FindChild("Elements Icon Bg").gameObject.GetComponent<UISprite>();
		lockSpr = transform.FindChild("Elements Icon lock").gameObject.GetComponent<UISprite>();
		rareSpr = transform.FindChild("Elements Icon Rank").gameObject.GetComponent<UISprite>();
		slotSpr = transform.FindChild("Elements Icon Slot").gameObject.GetComponent<UISprite>();
		iconTex = transform.FindChild("Elements Item Icon").gameObject.GetComponent<UITexture>();
		lvLabel = transform.FindChild("Elements ItemLv Label").gameObject.GetComponent<UILabel>();
		lvMaxObj = transform.FindChild("Elements LvMax Sprite").gameObject;
		markSpr = transform.FindChild("Elements Sekill Mark").gameObject.GetComponent<UISprite>();
		button = transform.FindChild("Elements Card Button").gameObject;
		bonusUI = transform.FindChild("Bonus2").gameObject;
	}


	public void SetItemParams(CompositionItem compositionItem,int mainSkillCode, int baseAttachPoint)
	{
		this.compositionItem = compositionItem;
		
		button.SendMessage("SetItemDetailInfo", compositionItem.characterItem );

		bgSpr.spriteName = compositionItem.characterItem.GetIconBackgroundSpriteName();
		lockSpr.gameObject.SetActive( compositionItem.characterItem.Locked );
		rareSpr.spriteName = string.Format("Icon Rare{0}",compositionItem.itemMaster.rarity);
		slotSpr.alpha = 1f;
		if( compositionItem.characterItem.IndexOfMainSlotItem() == 0 ){
			slotSpr.spriteName = "Main";
		} else {
			int slotIndex = compositionItem.characterItem.IndexOfSubSlotItem();
			if (slotIndex < 0) {
				slotSpr.alpha = 0f;
			} else {
				slotSpr.spriteName = string.Format("Sub{0}", slotIndex + 1);
			}
		}
		ImageLoader.LoadItemIcon( compositionItem.itemMaster.iconPath, iconTex );

		
		if ((compositionItem.characterItem.IsFixedLevelItem() == false) && 
		    compositionItem.characterItem.IsMaxLevel()
			) {
			lvMaxObj.SetActive(true);
			lvLabel.gameObject.SetActive(false);
		} else {
			lvMaxObj.SetActive(false);
			lvLabel.gameObject.SetActive(true);
			lvLabel.text = "Lv"+compositionItem.characterItem.Level.ToString();
		}

		// The skill mark shows only when the base has a skill (a code above zero) and this
		// material's master skill code equals it. For example, base 12 with material 12 shows the
		// mark, and a base code of 0 never does.
		markSpr.alpha = 0f;
		if( mainSkillCode > 0 ){
			if( compositionItem.itemMaster.skillCode == mainSkillCode ){
				markSpr.alpha = 1f;
			}
		}

		// The bonus indicator appears when this material's master attach point equals the base's
		// attach point.
		bonusUI.SetActive(compositionItem.itemMaster.attachPoint == baseAttachPoint);
	}


	/// <summary>
	/// Both messages go to this object and its ancestors. The mode change is sent first, then the
	/// scroll request carrying the item's Id.
	/// </summary>
	public void OnClick ()
	{
		SendMessageUpwards("ToMaterialSelecting");
		SendMessageUpwards("MoveLastMaterialItemPosition",compositionItem.characterItem.Id);
	}


	/// <summary>
	/// Rewinds the bonus indicator's alpha tween. The elements panel calls this right after each
	/// refill.
	/// </summary>
	public void ResetBonusTween ()
	{
		TweenAlpha tween = bonusUI.GetComponent<TweenAlpha>();
		
		tween.Reset();
	}
}
