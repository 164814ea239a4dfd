/*
 * Shows the chosen materials in a fixed set of icon slots, visible from the time a base item is
 * set until the items are cleared. Awake gathers each child of "Item List" that has a
 * UIEventListener, hides it, and orders the slots by the number in their names, so slot i matches
 * model.GetMaterialItemAt(i). Each add, remove or clear redraws every slot from the model.
 * Clicking a slot asks the model to remove the material at that slot's index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CompositionMaterialPanel : CompositionUIBehaviour {
	
	private List<ItemIcon> itemIconList;
	
	private void Awake() {
		this.itemIconList = new List<ItemIcon>();
		UIEventListener[] iconList = transform.FindChild("Item List").GetComponentsInChildren<UIEventListener>();
		foreach (UIEventListener icon in iconList) {
			ItemIcon item = new ItemIcon();
			item.gameObject = icon.gameObject;
			item.rarityIcon = icon.transform.FindChild("Icon Rare").GetComponent<UISprite>();
			item.itemBg = icon.transform.FindChild ("Bg Item").GetComponent<UISprite>();
			item.itemIcon = icon.transform.FindChild("Icon Texture").GetComponent<UITexture>();
			item.equipmentMark = icon.transform.FindChild("Equipment Mark").GetComponent<CompositionEquipmentMark>();
			this.itemIconList.Add(item);
			
			icon.onClick += OnClick;
			icon.gameObject.SetActive(false);
		}
		// Sorting by name number rather than by hierarchy order puts "Item3" at index 2 and
		// "Item10" at index 9.
		this.itemIconList.Sort((a, b) => GetIconIndex(a.gameObject) - GetIconIndex(b.gameObject));
	}
	
	private void OnClick(GameObject obj) {
		this.model.RemoveMaterialItemAt(this.GetIconIndex(obj));
	}
	
	public override void Initialize (CompositionModel model) {
		base.Initialize(model);
		model.onSetBaseItem += OnSetBaseItem;
		model.onAddMaterialItem += OnAddMaterialItem;
		model.onRemoveMaterialItem += OnRemoveMaterialItem;
		model.onClearAllItems += OnClearAllItems;
		this.gameObject.SetActive(false);
	}
	
	public void OnSetBaseItem (CompositionItem item) {
		this.gameObject.SetActive(true);
	}
	
	public void OnAddMaterialItem (CompositionItem item) {
		UpdateIconTexture();
	}
	
	public void OnRemoveMaterialItem (CompositionItem item) {
		UpdateIconTexture();
	}

	public void OnClearAllItems () {
		UpdateIconTexture();
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// "Item3" becomes "3" and then index 2; a name that is not "Item" followed by digits makes
	/// int.Parse throw.
	/// </summary>
	private int GetIconIndex(GameObject icon) {
		string index = icon.name.Replace("Item", string.Empty);
		return int.Parse(index)- 1;
	}

	private void UpdateIconTexture() {
		for (int i = 0; i < this.itemIconList.Count; i++) {
			ItemIcon icon = this.itemIconList[i];
			CompositionItem item = this.model.GetMaterialItemAt(i);
			// A null from the model means the slot is empty and is hidden. Otherwise the sprite
			// names are built from rarity, so a rarity of 4 gives "Bg icon_rank4" and "Icon
			// Rare4".
			if (item == null) {
				icon.gameObject.SetActive(false);
			} else {
				icon.gameObject.SetActive(true);
				int rarity = item.itemMaster.rarity;
				icon.itemBg.spriteName = "Bg icon_rank" + rarity;
				icon.rarityIcon.spriteName = "Icon Rare" + rarity;
				ImageLoader.LoadItemIcon(item.itemMaster.iconPath, icon.itemIcon);
				string spriteName = item.characterItem.GetEquipmentMarkSpriteName();
				icon.equipmentMark.SetSpriteName(spriteName);
			}
		}
	}
	
	/// <summary>
	/// Holds the widgets of one slot, which are looked up once in Awake.
	/// </summary>
	private class ItemIcon {
		public GameObject gameObject;
		public UISprite rarityIcon;
		public UISprite itemBg;
		public UITexture itemIcon;
		public CompositionEquipmentMark equipmentMark;
	}
}
