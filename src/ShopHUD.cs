/*
 * Runs the shop scene one tab at a time. Start reads the requested tab and loads the character's
 * items once, then fills that tab; the mode buttons later call OnModeSwitch, which rebuilds a
 * tab's grid from scratch. The loaded item list is shared by all tabs and updated after each sale,
 * use and purchase, so cards show owned amounts without a reload. Server calls run as
 * WebAPIManager tasks and, on success, update the cached user or character info. The CP tab
 * instead lists billings fetched from the server and buys through PurchaseManager.
 */
using System.Collections.Generic;
using Eagle;
using Eagle.UI;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The item shop scene, one tab at a time: the inventory (sell or use the consumables), the item
/// shop (lineups bought with CP) and the CP shop (CP bought with real money through the store).
/// </summary>
public class ShopHUD : UIBehaviour
{
	public enum Mode
	{
		Inventory,
		ItemShop,
		CPShop,
	}

	/// <summary>True while the shop is open.</summary>
	public static bool Opened { get; private set; }

	[SerializeField] LoadSceneBaseUIs sceneBaseUI;
	// The tabs' screens, which the mode buttons show and hide.
	[SerializeField] UIGrid inventoryGrid;
	[SerializeField] UIGrid itemShopGrid;
	[SerializeField] UIGrid cpShopGrid;
	[SerializeField] GameObject inventoryCardPrefab;
	[SerializeField] GameObject itemCardPrefab;
	[SerializeField] GameObject cpCardPrefab;

	List<CharacterItemInfo> items;

	void Start()
	{
		Opened = true;
		// SceneSelector.LoadItemShop names the tab.
		var mode = (Mode)(SharedObjectManager.Get("ShopMode") ?? Mode.Inventory);
		ShopModeSwitchButton.ModeSwitch(mode);
		// items stays null until this callback runs, and the first tab is filled only here, after
		// the list exists.
		CharacterItemInfo.LoadItems(loaded =>
		{
			items = loaded;
			OnModeSwitch(mode);
			SceneSelector.CloseNowLoading();
		});
	}

	void OnDestroy()
	{
		Opened = false;
	}

	void OnPressReturnButton()
	{
		SceneSelector.LoadMainMenu();
	}

	/// <summary>Sent by the mode buttons: fills the tab that they show.</summary>
	void OnModeSwitch(Mode mode)
	{
		switch (mode)
		{
		case Mode.Inventory:
			ShowInventory();
			break;
		case Mode.ItemShop:
			ShowItemShop();
			break;
		case Mode.CPShop:
			ShowCpShop();
			break;
		}
	}

	/// <summary>
	/// Removes every card under the grid, so each Show call rebuilds its tab instead of adding to
	/// the old cards.
	/// </summary>
	static void Clear(UIGrid grid)
	{
		foreach (Transform card in grid.transform)
		{
			NGUITools.Destroy(card.gameObject);
		}
	}

	/// <summary>
	/// Names the card after the given value (an item code, lineup code or product id), so each card
	/// object can be told apart by it.
	/// </summary>
	static T AddCard<T>(UIGrid grid, GameObject prefab, object name) where T : Component
	{
		GameObject card = NGUITools.AddChild(grid.gameObject, prefab);
		card.name = name.ToString();
		return card.GetComponent<T>();
	}

	void ShowInventory()
	{
		Clear(inventoryGrid);
		foreach (var item in items.FindAll(item => item.IsConsumable()))
		{
			var card = AddCard<InventoryItemCard>(inventoryGrid, inventoryCardPrefab, item.MasterItemCode);
			card.SetItemInfo(item);
			card.onSellRequest = SellItem;
			card.onUseRequest = UseItem;
		}
		inventoryGrid.Reposition();
	}

	void SellItem(InventoryItemCard card)
	{
		var manager = WebAPIManager.GetInstance();
		// The reply carries only the sale price, so the cached gold is raised locally instead of
		// reading the user info again.
		var task = manager.WebAPI.Interface.SellCharacterItemAsync(manager.CharacterInfo.Id, card.ItemInfo.Id).OnComplete(t =>
		{
			if (t.IsCompleted)
			{
				manager.UserInfo.Gold += t.Result.Price;
				TakeOne(card);
				sceneBaseUI.Header.Refresh();
			}
		});
		// StartTask is also given a closure that makes this same call again with the same card.
		manager.WebAPI.StartTask(task, () => SellItem(card));
	}

	void UseItem(InventoryItemCard card)
	{
		var manager = WebAPIManager.GetInstance();
		var task = manager.WebAPI.Interface.UseCharacterItemAsync(manager.CharacterInfo.Id, card.ItemInfo.Id).OnComplete(t =>
		{
			if (t.IsCompleted)
			{
				manager.CharacterInfo = t.Result.CharacterInfo;
				TakeOne(card);
			}
		});
		manager.WebAPI.StartTask(task, () => UseItem(card));
	}

	/// <summary>One unit is sold or used: the card shows the rest, and goes with the last.</summary>
	void TakeOne(InventoryItemCard card)
	{
		// If the amount is 3, it drops to 2 and the card redraws. If it is 1, it drops to 0: the
		// entry leaves the shared list so other tabs stop showing it, and the card is destroyed.
		card.ItemInfo.Amount--;
		if (card.ItemInfo.Amount > 0)
		{
			card.SetItemInfo(card.ItemInfo);
			return;
		}
		items.Remove(card.ItemInfo);
		NGUITools.Destroy(card.gameObject);
		inventoryGrid.Reposition();
	}

	void ShowItemShop()
	{
		Clear(itemShopGrid);
		// Lists only the lineups whose item has attach point 0. Each card also gets the owned item
		// with the same master code, if there is one, so it can show what is held.
		foreach (var lineup in MasterDataManager.Instance.Get<ItemLineupTable>().All().FindAll(data => data.ItemData.attachPoint == 0))
		{
			var card = AddCard<ShopItemCard>(itemShopGrid, itemCardPrefab, lineup.code);
			card.SetItemLineupInfo(lineup, items.Find(item => item.MasterItemCode == lineup.master_item_code));
			card.onBuyRequest = BuyItem;
		}
		itemShopGrid.Reposition();
	}

	void BuyItem(ShopItemCard card)
	{
		var manager = WebAPIManager.GetInstance();
		// The confirm dialog only shows the CP after the purchase, which may be below zero.
		if (manager.UserInfo.Cp < card.data.cp)
		{
			// Choosing yes in the dialog opens the CP shop tab.
			YesNoDialogPanel.Open(TextManager.GetString("NOT_ENOUGH_CP_TITLE"), TextManager.GetString("NOT_ENOUGH_CP_MESSAGE"), () => SwitchMode(Mode.CPShop));
			return;
		}
		var task = manager.WebAPI.Interface.BuyShopItemAsync(manager.CharacterInfo.Id, card.data.code).OnComplete(t =>
		{
			if (t.IsCompleted)
			{
				manager.UserInfo = t.Result.UserInfo;
				manager.CharacterInfo = t.Result.CharacterInfo;
				foreach (var bought in t.Result.CharacterItems)
				{
					// A bought item replaces any cached entry with the same Id, so a stack the
					// player already had is updated in place instead of listed twice.
					items.RemoveAll(item => item.Id == bought.Id);
					items.Add(bought);
				}
				card.UpdateInfo(items.Find(item => item.MasterItemCode == card.data.master_item_code));
				sceneBaseUI.Header.Refresh();
			}
		});
		manager.WebAPI.StartTask(task, () => BuyItem(card));
	}

	void SwitchMode(Mode mode)
	{
		// Also updates the mode buttons, since OnModeSwitch on its own only fills the tab.
		ShopModeSwitchButton.ModeSwitch(mode);
		OnModeSwitch(mode);
	}

	void ShowCpShop()
	{
		var manager = WebAPIManager.GetInstance();
		var task = manager.WebAPI.Interface.ListBillingsAsync().OnComplete(t =>
		{
			if (t.IsCompleted)
			{
				// The old cards are cleared only on success, so a failed fetch leaves the previous
				// list in place.
				Clear(cpShopGrid);
				foreach (var billing in t.Result.Billings)
				{
					var card = AddCard<ShopCpCard>(cpShopGrid, cpCardPrefab, billing.ProductId);
					card.SetItemInfo(billing);
					card.onBuyRequest = BuyCp;
				}
				cpShopGrid.Reposition();
			}
		});
		// Passes itself as StartTask's second argument, so that action runs the whole fetch again.
		manager.WebAPI.StartTask(task, ShowCpShop);
	}

	void BuyCp(ShopCpCard card)
	{
		// The header refreshes only after a completed purchase, but a one-button dialog reports
		// the outcome either way.
		PurchaseManager.Instance.Purchase(card.Item, purchased =>
		{
			if (purchased)
			{
				sceneBaseUI.Header.Refresh();
			}
			YesNoDialogPanel.Open(TextManager.GetString("ITEM_SHOP_CP_TITLE"), TextManager.GetString(purchased ? "ITEM_SHOP_CP_PURCHASED" : "ITEM_SHOP_CP_NOT_PURCHASED"), null, null, YesNoDialogPanel.DIALOG_TYPE.YES_ONLY);
		});
	}
}
