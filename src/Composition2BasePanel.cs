/*
 * Shows the chosen base item of a composition screen. Awake looks up every child widget once by
 * its path in the hierarchy. SetBaseItem then fills them from a CompositionItem, or switches to
 * the empty view when given null. The item's characterItem supplies per-instance data such as
 * lock, level, slot, parameters, skill and enchant, while itemMaster supplies catalog data such as
 * rarity, icon path, cost and name. Awake must run before SetBaseItem, because every field
 * SetBaseItem uses is assigned there.
 */
using UnityEngine;

public class Composition2BasePanel : MonoBehaviour {

	private GameObject baseUnselectObj;
	private GameObject baseSelectObj;

	private GameObject baseItemCardObj;
	private UISprite baseIconBgSpr;
	private UISprite baseIconLockSpr;
	private UISprite baseIconRankSpr;
	private UISprite baseIconSlotSpr;
	private UILabel baseItemLvLabel;
	private GameObject baseItemLvMaxObj;
	private UILabel baseItemLvMaxLabel;
	private UITexture basesItemIconTex;
	private GameObject baseParam1Obj;
	private UISprite baseParam1IconSpr;
	private UILabel baseParam1IconParaNameLabel;
	private UILabel baseParam1IconParaValueLabel;
	private GameObject baseParam2Obj;
	private UISprite baseParam2IconSpr;
	private UILabel baseParam2IconParaNameLabel;
	private UILabel baseParam2IconParaValueLabel;
	private GameObject baseSkillObj;
	private UILabel baseSkillLvValueLabel;
	private UILabel baseSkillNameLabel;
	private UITexture baseSkillIconTexture;
	private GameObject baseCostObj;
	private UILabel baseCostLabel;
	private UILabel itemNameLabel;
	private GameObject baseItemButton;

	/// <summary>
	/// Placeholder returned by FindSafe when a child is missing, parented under this panel. It is
	/// static, so each panel's Awake replaces it with a new object.
	/// </summary>
	static GameObject NullObject;

	void Awake ()
	{
		NullObject = new GameObject();
		NullObject.transform.SetParent( transform );

		// Only the unselected view is looked up through FindSafe, and if it is absent SetBaseItem
		// toggles the placeholder instead. Every other lookup below dereferences its result
		// directly, so a renamed child makes Awake throw.
		baseUnselectObj = FindSafe("Base UnCelect");
		baseSelectObj	= transform.FindChild("Base Celect Root").gameObject;
		baseItemCardObj		= baseSelectObj.transform.FindChild("Base ItemCard").gameObject;
		baseIconBgSpr		= baseItemCardObj.transform.FindChild("Base Icon Bg").gameObject.GetComponent<UISprite>();
		baseIconLockSpr		= baseItemCardObj.transform.FindChild("Base Icon lock").gameObject.GetComponent<UISprite>();
		baseIconRankSpr 	= baseItemCardObj.transform.FindChild("Base Icon Rank").gameObject.GetComponent<UISprite>();
		baseIconSlotSpr		= baseItemCardObj.transform.FindChild("Base Icon Slot").gameObject.GetComponent<UISprite>();
		baseItemLvLabel 	= baseItemCardObj.transform.FindChild("Base ItemLv Label").gameObject.GetComponent<UILabel>();
		baseItemLvMaxObj	= baseItemCardObj.transform.FindChild("Base LvMax Sprite").gameObject;
		baseItemLvMaxLabel	= baseItemCardObj.transform.FindChild("Base ItemLv Max Label").gameObject.GetComponent<UILabel>();
		basesItemIconTex	= baseItemCardObj.transform.FindChild("Bases Item Icon").gameObject.GetComponent<UITexture>();
		baseItemButton		= baseItemCardObj.transform.FindChild("Base Card Button").gameObject;

		baseParam1Obj			= baseSelectObj.transform.FindChild("Base Parameter1 Root").gameObject;
		baseParam1IconSpr		= baseParam1Obj.transform.FindChild("Base Parameter1 Icon").gameObject.GetComponent<UISprite>();
		baseParam1IconParaNameLabel = baseParam1Obj.transform.FindChild("Base Parameter1 ParaName Label").gameObject.GetComponent<UILabel>();
		baseParam1IconParaValueLabel= baseParam1Obj.transform.FindChild("Base Parameter1 Value Label").gameObject.GetComponent<UILabel>();

		// A path with a slash searches nested descendants, so the second parameter row and the
		// skill row both sit under "Base Change Parameter Root".
		baseParam2Obj			= baseSelectObj.transform.FindChild("Base Change Parameter Root/Base Parameter2 Root").gameObject;
		baseParam2IconSpr		= baseParam2Obj.transform.FindChild("Base Parameter2 Icon").gameObject.GetComponent<UISprite>();
		baseParam2IconParaNameLabel = baseParam2Obj.transform.FindChild("Base Parameter2 ParaName Label").gameObject.GetComponent<UILabel>();
		baseParam2IconParaValueLabel= baseParam2Obj.transform.FindChild("Base Parameter2 Value Label").gameObject.GetComponent<UILabel>();

		baseSkillObj			= baseSelectObj.transform.FindChild("Base Change Parameter Root/Base Skill Root").gameObject;
		baseSkillLvValueLabel	= baseSkillObj.transform.FindChild("Base Skil Lv Value Label").gameObject.GetComponent<UILabel>();
		baseSkillNameLabel		= baseSkillObj.transform.FindChild("Base Skill Name ").gameObject.GetComponent<UILabel>();
		baseSkillIconTexture	= baseSkillObj.transform.FindChild("Skill/Skill Icon").gameObject.GetComponent<UITexture>();
		
		baseCostObj		= baseSelectObj.transform.FindChild("Base Cost1 Root").gameObject;
		baseCostLabel	= baseCostObj.transform.FindChild("Base Cost1 Label").gameObject.GetComponent<UILabel>();
		
		itemNameLabel	= baseSelectObj.transform.FindChild("Item Name Label").gameObject.GetComponent<UILabel>();
	}


	/// <summary>
	/// Returns the named direct child's GameObject, or the shared placeholder when there is no such
	/// child, so callers can call SetActive without a null check.
	/// </summary>
	GameObject FindSafe(string name)
	{
		var child = transform.FindChild(name);
		if (child == null) {
			return NullObject;
		}
		return child.gameObject;
	}

	/// <summary>
	/// Fills the panel for one item. Null shows only the unselected view and leaves every other
	/// widget as it was.
	/// </summary>
	public void SetBaseItem( CompositionItem compositionItem )
	{
		if (compositionItem == null) {
			baseUnselectObj.SetActive(true);
			baseSelectObj.SetActive(false);
			return;
		}

		baseUnselectObj.SetActive(false);
		baseSelectObj.SetActive(true);

		// Passes the instance data to the card button. DontRequireReceiver keeps Unity from
		// reporting an error when no component there handles the message.
		baseItemButton.SendMessage("SetItemDetailInfo", compositionItem.characterItem, SendMessageOptions.DontRequireReceiver);

		// BaseCharacterCell
		baseIconBgSpr.spriteName = compositionItem.characterItem.GetIconBackgroundSpriteName();
		baseIconLockSpr.gameObject.SetActive( compositionItem.characterItem.Locked );
		baseIconRankSpr.spriteName = string.Format("Icon Rare{0}",compositionItem.itemMaster.rarity);
		// Alpha is reset to visible first, so a badge hidden by an earlier item shows again. Main
		// slot index 0 gives "Main". Otherwise sub slot index 1 gives "Sub2", and a negative sub
		// index hides the badge.
		baseIconSlotSpr.alpha = 1f;
		if( compositionItem.characterItem.IndexOfMainSlotItem() == 0 ){
			baseIconSlotSpr.spriteName = "Main";
		} else {
			int slotIndex = compositionItem.characterItem.IndexOfSubSlotItem();
			if (slotIndex < 0) {
				baseIconSlotSpr.alpha = 0f;
			} else {
				baseIconSlotSpr.spriteName = string.Format("Sub{0}", slotIndex + 1);
			}
		}
		// The max-level badge replaces the level text only for items whose level can grow.
		// Fixed-level items always show "Lv" plus their level, such as "Lv5".
		if ((compositionItem.characterItem.IsFixedLevelItem() == false) &&
			compositionItem.characterItem.IsMaxLevel()
			) {
			baseItemLvMaxObj.SetActive(true);
			baseItemLvLabel.gameObject.SetActive(false);
		} else {
			baseItemLvMaxObj.SetActive(false);
			baseItemLvLabel.gameObject.SetActive(true);
			baseItemLvLabel.text = "Lv"+compositionItem.characterItem.Level.ToString();
		}

		// The cap text is written whether or not the max badge is shown.
		baseItemLvMaxLabel.text = compositionItem.characterItem.LevelCap().ToString();


		ImageLoader.LoadItemIcon( compositionItem.itemMaster.iconPath, basesItemIconTex );
		
		baseParam1Obj.SetActive(true);
		string paramIconName = compositionItem.characterItem.GetMainParamIconName();
		baseParam1IconSpr.spriteName = paramIconName;
		// The display name is looked up from the same icon name that selects the sprite.
		baseParam1IconParaNameLabel.text = Composition2HUD.GetParamJapaneseName( paramIconName );
		baseParam1IconParaValueLabel.text = compositionItem.characterItem.GetMainParam().ToString();
		
		// The skill row needs both an instance skill and a positive master skill code; otherwise
		// it is hidden.
		if (compositionItem.characterItem.HasSkill)
		{
			// スキルが登録されてるかどうかも調べないと、マスタ変更で%が残る
			if ( compositionItem.itemMaster.skillCode > 0 ) 
			{ 
				baseSkillObj.SetActive(true);

				SKILL_DATA skillData = compositionItem.characterItem.GetSkillData();
				baseSkillLvValueLabel.text = compositionItem.characterItem.SkillLevel.ToString();
				baseSkillNameLabel.text = skillData.name;
				ImageLoader.LoadSkillIcon (skillData.SpriteName, baseSkillIconTexture);
			}
			else
			{
				baseSkillObj.SetActive(false);
			}
		} else {
			baseSkillObj.SetActive(false);
		}
		
		// The second row is hidden first and then shown for a sub parameter, an enchant, or both.
		// When both apply, the enchant values are written last, so they are the ones displayed.
		baseParam2Obj.SetActive(false);
		if (compositionItem.characterItem.HasSubParam)
		{
			baseParam2Obj.SetActive(true);
			
			string subParamIconName = compositionItem.characterItem.GetSubParamIconName();
			baseParam2IconSpr.spriteName = subParamIconName;
			baseParam2IconParaNameLabel.text = Composition2HUD.GetParamJapaneseName( subParamIconName );
			baseParam2IconParaValueLabel.text = compositionItem.characterItem.GetSubParam().ToString();
		}
		
		if ( compositionItem.characterItem.Enchanted() ) {
			baseParam2Obj.SetActive(true);
			
			string enchantIconName = compositionItem.characterItem.GetEnchantParamIconName();
			baseParam2IconSpr.spriteName = enchantIconName;
			baseParam2IconParaNameLabel.text = Composition2HUD.GetParamJapaneseName( enchantIconName );
			baseParam2IconParaValueLabel.text = compositionItem.characterItem.GetEnchantParam().ToString();
		}

		// Cost
		baseCostLabel.text = compositionItem.itemMaster.cost.ToString();

		// Base Item Name
		itemNameLabel.text = compositionItem.itemMaster.name;
	}
}
