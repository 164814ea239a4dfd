/*
 * Lists the character's equipment as pages of cards in a horizontally dragged table and supports
 * two modes: selling up to ten unlocked items at once, or toggling an item's lock on the server.
 * Item data is loaded, then filtered and sorted into filteredItemList, and cards are rebuilt from
 * it whenever sort, filter, mode or a sale changes it. Cards picked for sale live in
 * selectedCardList and survive rebuilds, always placed first. A completed sale updates gold,
 * removes the sold items and raises onItemsSold.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Eagle.UI;
using Solleren.Eagle.Network;
using Eagle;

public class ClosetItemSelectPanel : MonoBehaviour
{
	public enum Mode
	{
		None,
		Lock,
		Sell
	}

	[SerializeField] GameObject selectableItemCardPrefab;
	[SerializeField] GameObject itemCardPagePrefab;
	[SerializeField] GameObject sellConfirmDialogPrefab;
	[SerializeField] UIDraggablePanel itemListDraggablePanel;
	[SerializeField] UITable itemListTable;
	[SerializeField] GameObject emptyIcon;
	[SerializeField] ItemSortButton sort;
	[SerializeField] ItemFilterButton filter;
	[SerializeField] UISprite modeFlagSprite;
	[SerializeField] GameObject lockModePanel;
	[SerializeField] GameObject sellModePanel;
	[SerializeField] UILabel totalPriceLabel;
	[SerializeField] UILabel pageLabel;
	[SerializeField] GameObject sellModeButtonFrame;
	[SerializeField] GameObject lockModeButtonFrame;
	[SerializeField] UILabel itemCountLabel;

	/// <summary>
	/// Twelve cards per page and at most 34 pages, so at most 408 cards are shown.
	/// </summary>
	static readonly int ItemCardsPageMax = 12;
	static readonly int ItemPageMax = 34;	// 一人あたりのページネーションの最大数
	static readonly int SellMaxNumOnce = 10;	// 一度の売却数
	/// <summary>
	/// Horizontal distance between consecutive pages, used by AddNewPage to lay pages side by side.
	/// </summary>
	static readonly float PageWidthOffset = 660f;

	List<CharacterItemInfo> itemList;
	List<CharacterItemInfo> filteredItemList;

	List<UIGrid> pageList;
	List<SelectableItemCard> cardList;
	/// <summary>
	/// Order here is the sell order; each card's SelectNumber equals its index plus one.
	/// </summary>
	List<SelectableItemCard> selectedCardList;

	Mode mode;

	float gridWidth;
	float gridCenterOffset;

	public ClosetHintLabel closetHintLabel;
	public Action onItemsSold;

	void Start()
	{
		pageList = new List<UIGrid>();
		cardList = new List<SelectableItemCard>();
		selectedCardList = new List<SelectableItemCard>();

		LoadCharacterItemList();

		sort.onSelectSort += OnChangeSelectSort;
		filter.onSelectFilter += OnChangeFilter;

		gridWidth = itemCardPagePrefab.GetComponent<BoxCollider>().size.x;
		gridCenterOffset = itemCardPagePrefab.GetComponent<BoxCollider>().center.x;
	}

	void Update()
	{
		// Derives the visible page from the drag offset: with gridWidth 660, center 0 and panel x
		// −1000, (1000 + 330) / 660 = 2.01, cast to 2, shown as page 3.
		int page = (int)((-itemListDraggablePanel.transform.localPosition.x - gridCenterOffset + gridWidth / 2f) / gridWidth);
		ChangePageNumber(page);
	}

	public void LoadCharacterItemList()
	{
		CharacterItemInfo.LoadItems(items => {
			if (itemList != null && itemList.Count > 0) {
				itemList.Clear();
			}
			if (filteredItemList != null && filteredItemList.Count > 0) {
				filteredItemList.Clear();
			}
			// Only equipment items are kept; everything else from the load is dropped.
			itemList = items.FindAll(item => item.IsEquipment());

			ImageLoader.LoadItemIcons(itemList);

			RebuildItemCardList();

			SceneSelector.CloseNowLoading();
		});
	}

	void DestroyAllItemCards()
	{
		cardList.ForEach(card => {
			// Selected cards are not destroyed so that the rebuild can move them onto the new
			// pages.
			if(!selectedCardList.Contains(card) && card != null) NGUITools.Destroy(card.gameObject);
		});
		pageList.ForEach(page => {
			if(page != null) NGUITools.Destroy(page.gameObject);
		});

		cardList.Clear();
		pageList.Clear();
	}

	void RebuildItemCardList()
	{
		UpdateFilteredItemList();
		RecreateCharacterItemList();
		UpdateCardListSelectable();
		UpdateItemCount();
	}

	IEnumerator ResetItemList()
	{
		yield return new WaitForEndOfFrame();
		itemListDraggablePanel.ResetPosition();
		itemListDraggablePanel.RestrictWithinBounds(true);
	}

	void RecreateCharacterItemList()
	{
		DestroyAllItemCards();
		// Repositioning after the old pages are destroyed lets the table lay out from an empty
		// state before new pages are added.
		itemListTable.Reposition();

		UIGrid pageObj = null;
		int cardCount = 0;

		// Selected cards are reparented first, so they fill the first pages ahead of the sorted
		// list.
		selectedCardList.ForEach(card => {
			if (cardCount % ItemCardsPageMax == 0) {
				pageObj = AddNewPage();
			}
			card.transform.parent = pageObj.transform;
			cardCount++;
		});

		filteredItemList.ForEach(item => {
			// Items already shown by a selected card are skipped so no item appears twice.
			if (!selectedCardList.Exists(card => card.ItemInfo == item)) {
				// Once 408 cards exist, this return skips the rest of the items one by one;
				// selected cards count toward the cap.
				if (cardCount >= ItemCardsPageMax * ItemPageMax) return;
				if (cardCount % ItemCardsPageMax == 0) {
					pageObj = AddNewPage();
				}
				cardList.Add(CreateSelectableItemCard(item, pageObj.gameObject));
				cardCount++;
			}
		});

		emptyIcon.SetActive(cardList.Count <= 0);
		SetTotalPrice(GetSelectTotalSellPrice());

		// Resetting the drag position waits until the end of the frame, after the new pages and
		// cards have been added to the layout.
		StartCoroutine(ResetItemList());
	}

	void UpdateFilteredItemList()
	{
		var list = CharacterItemInfo.Filter(itemList, filter.SelectType);
		filteredItemList = CharacterItemInfo.Sort(list, sort.SelectType);
	}

	UIGrid AddNewPage() {
		UIGrid grid = UIBehaviour.LoadChildUIFromPrefab(itemListTable.transform, itemCardPagePrefab).GetComponent<UIGrid>();
		grid.transform.localPosition = new Vector3(grid.transform.localPosition.x + PageWidthOffset * pageList.Count, grid.transform.localPosition.y, grid.transform.localPosition.z);
		pageList.Add(grid);
		return grid;
	}

	public SelectableItemCard CreateSelectableItemCard(CharacterItemInfo item, GameObject page)
	{
		GameObject cardObj = UIBehaviour.LoadChildUIFromPrefab(page.transform, selectableItemCardPrefab);
		// The card's own UIPanel is removed so the card is drawn by the enclosing panel.
		Destroy(cardObj.GetComponent<UIPanel>());
		SelectableItemCard card = cardObj.GetComponent<SelectableItemCard>();
		card.SetSelectableItemCard(item);
		card.onClick += OnSelectCard;
		return card;
	}

	public void OnChangeSelectSort(CharacterItemInfo.SortType type)
	{
		RebuildItemCardList();
	}

	public void OnChangeFilter(CharacterItemInfo.FilterType type)
	{
		RebuildItemCardList();
	}

	public void OnChangeSellMode()
	{
		mode = Mode.Sell;
		sellModePanel.SetActive(true);
		lockModePanel.SetActive(false);
		sellModeButtonFrame.SetActive(true);
		lockModeButtonFrame.SetActive(false);
		modeFlagSprite.spriteName = "Slae Flag";
		closetHintLabel.ChangeHint("CLOSET_HINT_SELL");
		UpdateCardListSelectable();
		StartCoroutine(ResetItemList());
	}

	public void OnChangeLockMode()
	{
		mode = Mode.Lock;
		sellModePanel.SetActive(false);
		lockModePanel.SetActive(true);
		sellModeButtonFrame.SetActive (false);
		lockModeButtonFrame.SetActive(true);
		modeFlagSprite.spriteName = "Lock Flag";
		closetHintLabel.ChangeHint("CLOSET_HINT_LOCK");

		int count = selectedCardList.Count;

		// count is read before this call clears the selection.
		DeselectAllSell();
		// Selected cards sat in front of the sorted order, so the list is rebuilt only when some
		// were selected and a sort is active.
		if (count > 0 && sort.SelectType != CharacterItemInfo.SortType.None) {
			RecreateCharacterItemList();
		}

		UpdateCardListSelectable();
		StartCoroutine(ResetItemList());
	}

	void SetTotalPrice(int totalPrice) {
		totalPriceLabel.text = string.Format("{0}", totalPrice);
	}

	void OnSelectCard(SelectableItemCard card)
	{
		switch (mode) {
			case Mode.Sell : SelectSellCard(card); break;
			case Mode.Lock : SelectLockCard(card); break;
		}
	}

	void SelectSellCard(SelectableItemCard card) {
		// Locked items can never be chosen for sale.
		if (card.ItemInfo.Locked) return;

		if (selectedCardList.Contains(card)) {
			card.SelectNumber = 0;
			selectedCardList.Remove(card);
			int number = 1;
			// Remaining cards are renumbered from 1: with A=1, B=2, C=3, removing B leaves A=1,
			// C=2.
			selectedCardList.ForEach(selected => selected.SelectNumber = number++);
		} else {
			// New picks are ignored once ten cards are selected.
			if (selectedCardList.Count >= SellMaxNumOnce) return;
			if (card.IsEquipped()) {
				YesNoDialogPanel.Open(TextManager.GetString("CLOSET_TITLE"), TextManager.GetString("CLOSET_EQUIPPED_WARNING"), null);
				return;
			}
			card.SelectNumber = selectedCardList.Count + 1;
			selectedCardList.Add(card);
		}

		SetTotalPrice(GetSelectTotalSellPrice());
	}

	void SelectLockCard(SelectableItemCard card) {
		WebAPIManager webAPI = WebAPIManager.GetInstance();
		webAPI.WebAPI.StartTask(
			webAPI.WebAPI.Interface.SwitchLockCharacterEquipmentAsync(webAPI.CharacterInfo.Id, card.ItemInfo.Id)
			.OnComplete((t) => {
				if (t.IsCompleted) {
					// ConvertAll is used only to visit each item; its returned list is discarded
					// and the matching item is changed in place.
					itemList.ConvertAll(item => {
						if (item.Id == t.Result.CharacterItemInfo.Id) {
							item.Locked = t.Result.CharacterItemInfo.Locked;
							card.SetSelectableItemCard(t.Result.CharacterItemInfo);
						}
						return item;
					});
				}
			}),
			() => SelectLockCard(card),
			true
		);
	}

	int GetSelectTotalSellPrice()
	{
		int totalPrice = 0;
		// Each item sells for half its gold value with integer division, so a 75-gold item adds
		// 37.
		selectedCardList.ForEach(card => totalPrice += card.ItemInfo.GetItemData().gold / 2);
		return totalPrice;
	}

	void ConfirmSelectItemSell()
	{
		if(selectedCardList.Count <= 0) {
			return;
		}

		List<CharacterItemInfo> sellList = new List<CharacterItemInfo>();
		selectedCardList.ForEach(card => sellList.Add(card.ItemInfo));

		var dialogObject = UIBehaviour.LoadChildUIFromPrefab(this.transform.parent, sellConfirmDialogPrefab);
		ItemSellConfirmDialog dialog = dialogObject.GetComponent<ItemSellConfirmDialog>();
		dialog.SetItemList(sellList);
		// The dialog shows current gold and gold after the sale, using the locally computed price.
		dialog.SetSellPrice(WebAPIManager.GetInstance().UserInfo.Gold, WebAPIManager.GetInstance().UserInfo.Gold + GetSelectTotalSellPrice());
		dialog.onOkButton = () => RequestSelectItemSell(sellList);
	}

	void RequestSelectItemSell(List<CharacterItemInfo> sellList)
	{
		var sellIdList = new List<int>();
		sellList.ForEach(item => sellIdList.Add(item.Id));
		WebAPIManager webAPI = WebAPIManager.GetInstance();
		webAPI.WebAPI.StartTask(
			webAPI.WebAPI.Interface.SellCharacterEquipmentAsync(webAPI.CharacterInfo.Id, sellIdList)
			.OnComplete((t) => {
				if(t.IsCompleted) {
					int sellGold = t.Result.Price;
					// Gold is increased by the price the server returns, not the locally computed
					// total.
					webAPI.CharacterEquipmentInfo = t.Result.CharacterEquipmentInfo;
					webAPI.UserInfo.Gold += sellGold;
					itemList.RemoveAll(item => sellList.Exists(sold => sold.Id == item.Id));
					DeselectAllSell();

					// Calling the filter handler rebuilds the cards without the sold items.
					OnChangeFilter(filter.SelectType);

					// call closet hud refreshHeader to update gold
					if (onItemsSold != null) onItemsSold();

					YesNoDialogPanel.Open(TextManager.GetString("CLOSET_SALE_TITLE"), TextManager.Format("CLOSET_SALE_MESSAGE", sellGold), null);
				}
			}),
			() => RequestSelectItemSell(sellList),
			true
		);
	}

	void DeselectAllSell()
	{
		// Selection numbers are cleared on every listed card as well as the selected ones, so no
		// stale number stays visible.
		cardList.ForEach(card => card.SelectNumber = 0);
		selectedCardList.ForEach(card => card.SelectNumber = 0);
		selectedCardList.Clear();
		SetTotalPrice(0);
	}

	public void ChangePageNumber(int page)
	{
		pageLabel.text = string.Format("{0}/{1}", page + 1, pageList.Count);
	}

	void UpdateCardListSelectable()
	{
		switch (mode) {
			case Mode.None:
				cardList.ForEach(card => card.Selectable = true);
				break;
			case Mode.Sell:
				// In sell mode only items that report themselves saleable can be picked; the other
				// modes allow every card.
				cardList.ForEach(card => card.Selectable = card.ItemInfo.Saleable());
				break;
			case Mode.Lock:
				cardList.ForEach(card => card.Selectable = true);
				break;
		}
	}

	void UpdateItemCount()
	{
		int count = itemList.Count;
		int max = WebAPIManager.GetInstance().CharacterInfo.MaxStorage;
		string color = "[ffffff]";
		// Reaching or passing the storage limit draws the count in a different color tag.
		if (count >= max) {
			color = "[ff6e50]";
		}

		itemCountLabel.text = string.Format("{0}{1}[-]/{2}", color, count, max);
	}
}
