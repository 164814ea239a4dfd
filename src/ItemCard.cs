/*
 * Drives one NGUI item card that shows either a character item or an empty slot in one of five
 * roles: main slot, sub slot, base item, material or inventory. SetItem and SetEmpty fill the
 * child widgets cached in Awake, and UpdateCard chooses between them while keeping the current
 * role. Equip, UnEquip and SetCostOverLabel tint the shared background and set the message icon.
 * In the locker room a click is sent upwards as OnClickCard, and it is also raised through onClick
 * with the item id.
 */
using UnityEngine;
using Eagle;
using System;
using Solleren.Eagle.Network;

public class ItemCard : MonoBehaviour
{
	/// <summary>
	/// Main and Sub get slot-specific background sprites; the other roles share the list sprites.
	/// </summary>
	public enum ItemCardType { Main, Sub, BaseItem, Material, Inventory }

	/// <summary>
	/// Null while the card is empty; it is always set together with ItemId.
	/// </summary>
	public CharacterItemInfo info;
	/// <summary>
	/// Raised only when the card holds an item id, in any scene.
	/// </summary>
	public event Action<int> onClick;

	public int? ItemId
	{
		private set;
		get;
	}

	public bool IsEquipped
	{
		private set;
		get;
	}
	
	public ItemCardType CardType
	{
		private set;
		get;
	}

	private UILabel nameLabel;
	private UILabel levelLabel;
	private UISprite levelBg;
	private UILabel costLabel;
	private UISprite costBg;
	private UISprite maxLvUpIcon;
	private UISprite skillLvUpIcon;
	private UISprite messageIcon;
	private Transform itemIconNode;
	private Transform paramMainNode;
	private Transform paramSubNode;
	private Transform skillNode;
	private Transform detailButton;
	private UISlicedSprite cardBg;
	private CompositionEquipmentMark equipmentMark;

	private void Awake()
	{
		this.SetupComponents();
	}

	/// <summary>
	/// In the locker room, main and sub cards report upwards only when they hold an item, and
	/// inventory cards only when they are not equipped; base item and material cards never report.
	/// The onClick event then fires separately whenever ItemId has a value.
	/// </summary>
	private void OnClick()
	{
		if (SceneSelector.IsLockerRoom())
		{
			switch (CardType)
			{
				case ItemCardType.Main:
				case ItemCardType.Sub:
					if (!IsEmpty())
					{
						SendMessageUpwards("OnClickCard", this);
					}
					break;
				
				case ItemCardType.Inventory:
					if (!IsEquipped)
					{
						SendMessageUpwards("OnClickCard", this);
					}
					break;
			}
		}

		if (onClick != null)
		{
			if (ItemId.HasValue)
			{
				this.onClick(ItemId.Value);
			}
		}
	}

	/// <summary>
	/// CardType is assigned before ChangeCardBackground because the background sprite is chosen
	/// from it. ChangePartsActive(true) runs first, so the setters that follow can hide the param
	/// and skill nodes that have nothing to show.
	/// </summary>
	public void SetItem(CharacterItemInfo item, ItemCardType cardType)
	{
		ItemId = item.Id;
		info = item;
		CardType = cardType;
		this.ChangePartsActive(true);
		this.ChangeCardBackground();

		var itemData = item.GetItemData();
		this.SetNameLabel(itemData.name);
		this.SetLevelLabel(item.Level);
		this.SetCostLabel(itemData.cost);
		this.SetItemIcon(item);
		this.SetParamIcon(item);
		this.SetSkillIcon(item);
		this.SetEquipmentMark(item);
	}
	
	/// <summary>
	/// Hides every part except the background and the name label, which then shows the placeholder
	/// text. ItemId and info are both cleared, so IsEmpty returns true.
	/// </summary>
	public void SetEmpty(ItemCardType cardType)
	{
		ItemId = null;
		info = null;
		CardType = cardType;
		this.ChangePartsActive(false);
		this.ChangeCardBackground();
		this.SetNameLabel("空きスロット");
	}

	public void SetEmpty()
	{
		SetEmpty(CardType);
	}

	/// <summary>
	/// True when either the id or the info is missing; SetItem and SetEmpty always set the two
	/// together.
	/// </summary>
	public bool IsEmpty()
	{
	    return !ItemId.HasValue || info == null;
	}

	/// <summary>
	/// Keeps the card's current role; a null item empties the slot.
	/// </summary>
	public void UpdateCard(CharacterItemInfo itemInfo)
	{
		if (itemInfo != null)
		{
			this.SetItem(itemInfo, CardType);
		}
		else
		{
			this.SetEmpty(CardType);
		}
	}

	/// <summary>
	/// Shows the message sprite for the given role. Inventory falls into the default branch and
	/// hides the icon, which is how UnEquip clears it.
	/// </summary>
	public void SetMessageIcon(ItemCardType type)
	{
		this.messageIcon.enabled = true;
		switch (type)
		{
		case ItemCardType.Main:
			this.messageIcon.spriteName = "Message Main";
			break;
		
		case ItemCardType.Sub:
			this.messageIcon.spriteName = "Message Sub";
			break;
		
		case ItemCardType.BaseItem:
			this.messageIcon.spriteName = "Message Base";
			break;

		case ItemCardType.Material:
			this.messageIcon.spriteName = "Message Material";
			break;

		default:
			this.messageIcon.enabled = false;
			break;
		}
	}

	/// <summary>
	/// Greys the background to (140,140,140) and labels the card with the slot it is equipped into.
	/// </summary>
	public void Equip(ItemCardType slotType)
	{
		IsEquipped = true;
		this.cardBg.color = new Color32(140, 140, 140, 255);
		this.SetMessageIcon(slotType);
	}

	public void UnEquip()
	{
		IsEquipped = false;
		this.cardBg.color = new Color32(255, 255, 255, 255);
		this.SetMessageIcon(ItemCardType.Inventory);
	}

	/// <summary>
	/// Uses the same background colour as Equip and UnEquip, so whichever of these runs last
	/// decides the tint.
	/// </summary>
	public void SetCostOverLabel(bool isActive)
	{
		if (isActive)
		{
			this.cardBg.color = new Color32(140, 140, 140, 255);
		}
		else
		{
			this.cardBg.color = new Color32(255, 255, 255, 255);
		}
	}

	/// <summary>
	/// Caches child widgets by fixed hierarchy paths, so renaming a child in the prefab breaks
	/// these lookups. The card starts with the level-up icons, message icon, param nodes and skill
	/// node hidden.
	/// </summary>
	private void SetupComponents()
	{
		this.nameLabel = transform.FindChild("Name Label").GetComponent<UILabel>();
		this.levelLabel = transform.FindChild("Level/Label").GetComponent<UILabel>();
		this.levelBg = transform.FindChild("Level/Bg").GetComponent<UISprite>();
		this.costLabel = transform.FindChild("Cost/Label").GetComponent<UILabel>();
		this.costBg = transform.FindChild("Cost/Bg").GetComponent<UISprite>();
		this.maxLvUpIcon = transform.FindChild("Icon/Icon MaxLvUp").GetComponent<UISprite>();
		this.skillLvUpIcon = transform.FindChild("Icon/Icon SkillLvUp").GetComponent<UISprite>();
		this.messageIcon = transform.FindChild("Message").GetComponent<UISprite>();
		this.itemIconNode = transform.FindChild("Item Icon");
		this.paramMainNode = transform.FindChild("Param1");
		this.paramSubNode = transform.FindChild("Param2");
		this.skillNode = transform.FindChild("Skill");
		this.detailButton = transform.FindChild("Detail Button");
		this.cardBg = transform.FindChild("Background").GetComponent<UISlicedSprite>();
		this.equipmentMark = transform.Find("Item Icon/Equipment Mark").GetComponent<CompositionEquipmentMark>();

		this.maxLvUpIcon.enabled = false;
		this.skillLvUpIcon.enabled = false;
		this.messageIcon.enabled = false;
		this.paramMainNode.gameObject.SetActive(false);
		this.paramSubNode.gameObject.SetActive(false);
		this.skillNode.gameObject.SetActive(false);
	}

	private void SetNameLabel(string name)
	{
		this.nameLabel.text = name;
	}

	private void SetLevelLabel(int level)
	{
		this.levelLabel.text = level.ToString();
	}

	private void SetCostLabel(int cost)
	{
		this.costLabel.text = cost.ToString();
	}
	
	/// <summary>
	/// Loads the texture icon and disables the Item Icon sprite child. Rarity is appended to the
	/// sprite names, e.g. rarity 3 gives Bg icon_rank3 and Icon Rare3.
	/// </summary>
	private void SetItemIcon(CharacterItemInfo item)
	{
		this.itemIconNode.gameObject.SetActive(true);
		var iconTexture = this.itemIconNode.FindChild("Icon Texture").GetComponent<UITexture>();
		ImageLoader.LoadItemIcon(item.GetItemData().iconPath, iconTexture);
		this.itemIconNode.FindChild("Item Icon").GetComponent<UISprite>().enabled = false;

		var rarity = item.GetItemData().rarity;
		var bg = this.itemIconNode.FindChild("Bg Item").GetComponent<UISprite>();
		bg.spriteName = "Bg icon_rank" + rarity;
		var icon = this.itemIconNode.FindChild("Icon Rare").GetComponent<UISprite>();
		icon.spriteName = "Icon Rare" + rarity;
	}

	/// <summary>
	/// The skill node is shown only when the item returns a skill texture.
	/// </summary>
	private void SetSkillIcon(CharacterItemInfo item)
	{
		var iconTexture = item.GetSkillIconTexture();
		if (iconTexture == null)
		{
			this.skillNode.gameObject.SetActive(false);
		}
		else
		{
			this.skillNode.gameObject.SetActive(true);
			this.skillNode.FindChild("Icon Texture").GetComponent<UITexture>().mainTexture = iconTexture;
		}
	}

	/// <summary>
	/// An empty sprite name or a zero value hides the node. For example, a main param of 0 leaves
	/// Param1 hidden even after ChangePartsActive(true).
	/// </summary>
	private void SetParamInfo(Transform node, string spriteName, int paramValue)
	{
		if (spriteName == string.Empty || paramValue == 0)
		{
			node.gameObject.SetActive(false);
			return;
		}
		
		node.gameObject.SetActive(true);
		var icon = node.FindChild("Icon").GetComponent<UISprite>();
		var label = node.FindChild("Label").GetComponent<UILabel>();
		icon.spriteName = spriteName;
		icon.MakePixelPerfect();
		label.text = paramValue.ToString();
	}

	private void SetParamIcon (CharacterItemInfo item)
	{
		string mainSpriteName = item.GetMainParamIconName();
		int mainValue = item.GetMainParam();
		
		string subSpriteName = item.GetSubParamIconName();
		int subValue = item.GetSubParam();

		SetParamInfo(this.paramMainNode, mainSpriteName, mainValue);
		SetParamInfo(this.paramSubNode, subSpriteName, subValue);
	}

	/// <summary>
	/// The detail button is hidden on both filled and empty cards.
	/// </summary>
	private void ChangePartsActive(bool active)
	{
		this.levelBg.gameObject.SetActive(active);
		this.levelLabel.gameObject.SetActive(active);
		this.costLabel.gameObject.SetActive(active);
		this.costBg.gameObject.SetActive(active);
		this.maxLvUpIcon.gameObject.SetActive(active);
		this.skillLvUpIcon.gameObject.SetActive(active);
		this.messageIcon.gameObject.SetActive(active);
		this.itemIconNode.gameObject.SetActive(active);
		this.paramMainNode.gameObject.SetActive(active);
		this.paramSubNode.gameObject.SetActive(active);
		this.skillNode.gameObject.SetActive(active);
		this.detailButton.gameObject.SetActive(false);
	}

	private void ChangeCardBackground()
	{
		switch (CardType)
		{
			case ItemCardType.Main:
				this.SetCardBackground("Button mainslot");
				this.costBg.spriteName = "Cost mainslot"; 
				break;

			case ItemCardType.Sub:
				this.SetCardBackground("Button subslot");
				this.costBg.spriteName = "Cost subslot";
				break;

			default:
				this.SetCardBackground("Button list");
				this.costBg.spriteName = "Cost List";
				break;
		}
	}

	/// <summary>
	/// Normal and hover states use the _a sprite and the pressed state uses _b, e.g. Button list_a
	/// and Button list_b. The card needs a UIImageButton on the same object.
	/// </summary>
	private void SetCardBackground(string spriteName)
	{
		this.cardBg.spriteName = spriteName + "_a";
		var imageButton = GetComponent<UIImageButton>();
		imageButton.normalSprite = spriteName + "_a";
		imageButton.hoverSprite = spriteName + "_a";
		imageButton.pressedSprite = spriteName + "_b";
	}

	/// <summary>
	/// The equipment mark is set only in the composition scene; in other scenes it is left as it
	/// was.
	/// </summary>
	private void SetEquipmentMark(CharacterItemInfo item)
	{
		if (!SceneSelector.IsComposition())
		{
			return;
		}

		var spriteName = item.GetEquipmentMarkSpriteName();
        equipmentMark.SetSpriteName(spriteName);
	}
	
}
