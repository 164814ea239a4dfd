/*
 * Lists the character's items as ItemCard objects in a grid and marks each card as base, material
 * or inventory as model events arrive. Clicking a card passes its item id to
 * model.AddCompositionItem, and the model's resulting event updates that card's icon.
 * itemInfoTable maps item ids to cards so the handlers can find them, and it is rebuilt whenever
 * the model reports an updated item list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CompositionItemListPanel : CompositionUIBehaviour {
	[SerializeField]
	private GameObject itemInfoPrefab;
	
	private Dictionary<int, ItemCard> itemInfoTable;
	private UIGrid itemListGrid;

	private void Awake () {
		this.itemInfoTable = new Dictionary<int, ItemCard>();
		this.itemListGrid = this.transform.FindChild("List").GetComponent<UIGrid>();
	}

	private void OnClickItemInfo (int itemId) {
		this.model.AddCompositionItem(itemId);
	}

	public override void Initialize (CompositionModel model) {
		base.Initialize(model);
		model.onSetBaseItem += OnSetBaseItem;
		model.onAddMaterialItem += OnAddMaterialItem;
		model.onRemoveMaterialItem += OnRemoveMaterialItem;
		model.onClearAllItems += OnClearAllItems;
		model.onUpdateCompositionItems += OnUpdateCharacterItemList;
		this.gameObject.SetActive(true);
	}

	public void OnUpdateCharacterItemList () {
		// Destroy only takes effect later in the frame, so the children are also detached right
		// away; otherwise Reposition would still lay out the old cards alongside the new ones.
		this.itemListGrid.transform.Cast<Transform>().ToList().ForEach(t => Destroy(t.gameObject));
		this.itemListGrid.transform.DetachChildren();
		this.itemInfoTable.Clear();
		
		this.model.ItemList.ForEach(i => AddItemInfo(i));
		this.itemListGrid.Reposition();
		// The draggable panel is reset so the rebuilt list is shown from its starting position.
		this.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	public void OnSetBaseItem (CompositionItem item) {
		// GetItemInfo returns null for an id that is not in the table, and the next call is
		// unguarded, so the item must be one of the listed cards.
		ItemCard itemInfo = GetItemInfo(item.characterItem.Id);
		itemInfo.SetMessageIcon(ItemCard.ItemCardType.BaseItem);
	}

	public void OnAddMaterialItem (CompositionItem item) {
		ItemCard itemInfo = GetItemInfo(item.characterItem.Id);
		itemInfo.SetMessageIcon(ItemCard.ItemCardType.Material);
	}
	
	public void OnRemoveMaterialItem (CompositionItem item) {
		ItemCard itemInfo = GetItemInfo(item.characterItem.Id);
		itemInfo.SetMessageIcon(ItemCard.ItemCardType.Inventory);
	}

	public void OnClearAllItems () {
		foreach (ItemCard itemInfo in itemInfoTable.Values) {
			itemInfo.SetMessageIcon(ItemCard.ItemCardType.Inventory);
		}
	}

	private void AddItemInfo (CompositionItem item) {
		GameObject newItemInfo = NGUITools.AddChild(this.itemListGrid.gameObject, this.itemInfoPrefab);
		ItemCard itemInfo = newItemInfo.GetComponent<ItemCard>();
		itemInfo.SetItem(item.characterItem, ItemCard.ItemCardType.Inventory);
		itemInfo.onClick += OnClickItemInfo;
		// Dictionary.Add throws on a duplicate key, so each item id may appear only once in
		// ItemList.
		this.itemInfoTable.Add(item.characterItem.Id, itemInfo);
	}
	
	/// <summary>
	/// Returns null instead of throwing when the id has no card.
	/// </summary>
	private ItemCard GetItemInfo(int itemId) {
		return (this.itemInfoTable.ContainsKey(itemId)) ? this.itemInfoTable[itemId] : null;
	}

}
