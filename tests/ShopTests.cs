/*
 * Exercises the item shop, inventory, CP shop and trade shop against server.State. It checks both
 * the server's values and the client's copies in WebAPIManager. Open logs the player in through
 * the title, waits for a given scene object, then lets ten more steps pass. Tap sends a UI message
 * and runs ten steps. Several tests change only server.State, or only the client's copy, to show
 * which side refuses a purchase. Dispose turns the test store's payment off again before the base
 * cleanup.
 */
using System;
using Billing;
using Eagle;
using Example;
using LitJson;
using Server;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// The server's users[0], kept so tests can read and change CP, gold and EP directly.
	/// </summary>
	JsonData user;

	public ShopTests()
	{
		Players.Add(server.State, "device/player", (int)TutorialStepID.GolfPlayTips);
		user = server.State.Users[0];
	}

	public override void Dispose()
	{
		// Payment is switched back off so that a PayForTest(true) in one test does not reach the
		// next.
		Store.PayForTest(false);
		base.Dispose();
	}

	// A player past the tutorial starts the game and, from the main menu, opens a shop.
	void Open(Action load, string loaded)
	{
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
		Application.LoadLevel("Title");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/StartOKSprite") != null, 300));
		GameObject.Find("GameStart Panel").SendMessage("OnClick");
		GameObject.Find("Controller/uiCamera/noticeWebPanelPrefab(Clone)/approveButton").SendMessage("OnClick");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
		load();
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(loaded) != null, 100));
		// The result is ignored; the ten steps let the scene finish laying out after its marker
		// object appears.
		EngineHost.RunUntil(() => false, 10);
	}

	void Tap(string path, string message = "OnClick")
	{
		GameObject.Find(path).SendMessage(message);
		EngineHost.RunUntil(() => false, 10);
	}

	JsonData Potions()
	{
		// Returns the first character item with code 102, or null if there is none.
		return server.State.CharacterItems.Find(item => (int)item["masterItemCode"] == 102);
	}

	[Fact]
	public void ItemShopBuysALineupWithCp()
	{
		Open(() => SceneSelector.LoadItemShop(ShopHUD.Mode.ItemShop), "Controller/itemShopGrid/1");
		Assert.Null(GameObject.Find("Controller/inventoryGrid"));
		Tap("Controller/itemShopGrid/1", "OnBuyButton");
		Tap("Controller/uiCamera/confirmDialog(Clone)", "OnYesClick");

		// CP goes from 100 to 50 and the amount from 3 to 4. The refused case below shows the
		// untouched values of 3 and, after its own change, 30.
		Assert.Equal(50, (int)user["cp"]);
		Assert.Equal(4, (int)Potions()["amount"]);
		Assert.Equal(50, WebAPIManager.GetInstance().UserInfo.Cp);
		Assert.Equal(4, GameObject.Find("Controller/itemShopGrid/1").GetComponent<ShopItemCard>().inventoryItem.Amount);
	}

	[Fact]
	public void ShortCpIsRefusedByTheShopAndTheServer()
	{
		Open(() => SceneSelector.LoadItemShop(ShopHUD.Mode.ItemShop), "Controller/itemShopGrid/1");
		// Spent elsewhere: the server refuses what the game's copy would allow.
		user["cp"] = 30;
		Tap("Controller/itemShopGrid/1", "OnBuyButton");
		Tap("Controller/uiCamera/confirmDialog(Clone)", "OnYesClick");
		// The server refused: its 30 CP and 3 potions are unchanged.
		Assert.Equal(30, (int)user["cp"]);
		Assert.Equal(3, (int)Potions()["amount"]);

		// Short in the game's copy: the shop offers the CP shop and sends nothing.
		WebAPIManager.GetInstance().UserInfo.Cp = 30;
		Tap("Controller/itemShopGrid/2", "OnBuyButton");
		Tap("Controller/uiCamera/confirmDialog(Clone)", "OnYesClick");
		Assert.Equal(20, (int)server.State.Characters[0]["buyableStorage"]);
		Assert.NotNull(GameObject.Find("Controller/uiCamera/YesNo Dialog UI(Clone)"));
	}

	[Fact]
	public void InventorySellsAndUsesAConsumableButNotAtFullStamina()
	{
		Open(() => SceneSelector.LoadItemShop(ShopHUD.Mode.Inventory), "Controller/inventoryGrid/102");
		Tap("Controller/inventoryGrid/102", "OnSellButton");
		Tap("Controller/uiCamera/confirmDialog(Clone)", "OnYesClick");
		// Selling one potion raises gold to 1050 on both the server and the client.
		Assert.Equal(1050, (int)user["gold"]);
		Assert.Equal(1050, WebAPIManager.GetInstance().UserInfo.Gold);

		Tap("Controller/inventoryGrid/102", "OnUseButton");
		Tap("Controller/uiCamera/confirmDialog(Clone)", "OnYesClick");
		// Using one brings stamina to 30. Of the 3 held, one was sold and one used, leaving 1.
		Assert.Equal(30, (int)server.State.Characters[0]["stamina"]);
		Assert.Equal(1, (int)Potions()["amount"]);

		// Now full: the drink is not used.
		Tap("Controller/inventoryGrid/102", "OnUseButton");
		// At full stamina the use is refused before any confirm dialog opens.
		Assert.Null(GameObject.Find("Controller/uiCamera/confirmDialog(Clone)"));
		Assert.Equal(1, (int)Potions()["amount"]);
	}

	[Fact]
	public void StoreLeftUnpaidGrantsNoCp()
	{
		Open(() => SceneSelector.LoadItemShop(ShopHUD.Mode.CPShop), "Controller/cpShopGrid/cp_100");
		Tap("Controller/cpShopGrid/cp_100", "OnBuyButton");

		// Without PayForTest(true) the store leaves the purchase unpaid. CP stays 100, no receipt
		// is consumed, and a YesNo dialog tells the player.
		Assert.Equal(100, (int)user["cp"]);
		Assert.Empty(server.State.ConsumedReceipts);
		Assert.NotNull(GameObject.Find("Controller/uiCamera/YesNo Dialog UI(Clone)"));
	}

	[Fact]
	public void PaidPurchaseGrantsCpOnceItsReceiptIsConsumed()
	{
		Open(() => SceneSelector.LoadItemShop(ShopHUD.Mode.CPShop), "Controller/cpShopGrid/cp_100");
		// Set before the buy tap, because that tap starts the payment.
		Store.PayForTest(true);
		Tap("Controller/cpShopGrid/cp_100", "OnBuyButton");

		// Once its receipt is consumed, 100 CP is granted on top of the 100 held.
		Assert.Equal(200, (int)user["cp"]);
		Assert.Equal(200, WebAPIManager.GetInstance().UserInfo.Cp);
		Assert.Single(server.State.ConsumedReceipts);
	}

	[Fact]
	public void TradeGivesTheItemForEpAndCountsIt()
	{
		Open(SceneSelector.LoadTradeShop, "Controller/Equip Button");
		// The top page's banner jumps to the lineup.
		Tap("Controller/topPage/Information Banner/bannerObjectCenter");
		Tap("Controller/lineupGrid/1", "OnTradeButton");
		// rightButton confirms the trade; leftButton, used in the refusal test, declines.
		Tap("Controller/uiCamera/YesNo Dialog UI(Clone)/rightButton");

		Assert.Equal(20, (int)user["ep"]);
		Assert.Equal("20", GameObject.Find("Controller/epLabel").GetComponent<UILabel>().text);
		Assert.Single(server.State.CharacterItems, item => (int)item["masterItemCode"] == 6000200);
		// The lineup card's count label shows how many times it has been traded.
		Assert.Equal("1", GameObject.Find("Controller/lineupGrid/1/countLabel").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ShortEpIsRefusedByTheShopAndTheServer()
	{
		Open(SceneSelector.LoadTradeShop, "Controller/Equip Button");
		// Equip Button and Item Button switch the lineup shown; the Item lineup's second entry is
		// paid in rare EP.
		Tap("Controller/Equip Button");
		// Spent elsewhere: the server refuses, and the retry asks again, which the player declines.
		user["ep"] = 10;
		Tap("Controller/lineupGrid/1", "OnTradeButton");
		Tap("Controller/uiCamera/YesNo Dialog UI(Clone)/rightButton");
		// Closing the error asks to retry, and leftButton declines, so the server's EP stays 10.
		Tap("Controller/uiCamera/Close Dialog UI(Clone)/closeButton");
		Tap("Controller/uiCamera/YesNo Dialog UI(Clone)/leftButton");
		Assert.Equal(10, (int)user["ep"]);

		// Short of rare EP in the game's copy: only the notice, nothing sent.
		WebAPIManager.GetInstance().UserInfo.RareEp = 0;
		Tap("Controller/Item Button");
		Tap("Controller/lineupGrid/2", "OnTradeButton");
		Tap("Controller/uiCamera/YesNo Dialog UI(Clone)/rightButton");
		// The server's rareEp stays 1 and no trade is logged, so nothing was sent.
		Assert.Equal(1, (int)user["rareEp"]);
		Assert.Empty(server.State.TradeLogs);
	}
}
