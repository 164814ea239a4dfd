/*
 * Tests the gacha scenes: drawing with gacha points, the refusal and CP shop offer when points and
 * CP run short, and the box gacha's stock, reset and retry. It also covers the history's paging,
 * the back key and the home button. OpenGacha seeds one player with the given points and CP, logs
 * in through the title and loads a gacha scene. It then records how many character items the
 * server holds, so later draws can be counted from there. Server effects are checked on the JSON
 * rows in server.State, and client effects on labels and on what WebAPIManager and
 * SharedObjectManager hold.
 */
using System;
using System.Collections.Generic;
using Eagle;
using Example;
using LitJson;
using Server;
using UnityEngine;
using Xunit;

public class GachaTests : GameTest
{
	/// <summary>
	/// The seeded player's user row, kept so tests can read its points and tickets after requests
	/// change them.
	/// </summary>
	JsonData user;
	/// <summary>
	/// Count of character items once the gacha scene has loaded; draws are measured against it.
	/// </summary>
	int itemsHeld;

	// A player past the tutorial starts the game and, from the main menu, opens the gacha top or a gacha.
	void OpenGacha(int gachaPoints, int cp, int gachaId = (int)GachaManager.GachaMode.GACHA_TOP)
	{
		Players.Add(server.State, "device/player", (int)TutorialStepID.GolfPlayTips);
		// Points and CP are written straight into the row before login, so the client reads them
		// when it starts.
		user = server.State.Users[0];
		user["gachaPoints"] = gachaPoints;
		user["cp"] = cp;
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
		Application.LoadLevel("Title");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/StartOKSprite") != null, 300));
		GameObject.Find("GameStart Panel").SendMessage("OnClick");
		GameObject.Find("Controller/uiCamera/noticeWebPanelPrefab(Clone)/approveButton").SendMessage("OnClick");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
		SceneSelector.LoadGacha(gachaId);
		// Waits until the BoxGacha tile's collider is enabled, then runs a little longer before
		// the items are counted.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/BoxGacha").GetComponent<BoxCollider>().enabled, 100));
		EngineHost.RunUntil(() => false, 5);
		itemsHeld = server.State.CharacterItems.Count;
	}

	void Tap(string path)
	{
		GameObject.Find(path).SendMessage("OnClick");
		EngineHost.RunUntil(() => false, 5);
	}

	[Fact]
	public void DrawWithGachaPointsTakesThePointsAndPlaysTheEffect()
	{
		OpenGacha(250, 0);
		Tap("Controller/NormalGacha");
		// Worked numbers: 250 points less one Draw11 leaves 150, and the draw adds 10 items.
		Tap("Controller/NormalGacha/dialogRoot/Draw11");

		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "GachaPerformance", 100));
		Assert.NotNull(GameObject.Find("EP_gachaeffect01(Clone)"));
		Assert.Equal(itemsHeld + 10, server.State.CharacterItems.Count);
		Assert.Equal(150, (int)user["gachaPoints"]);
		// The client's cached user info must agree with the server row.
		Assert.Equal(150, WebAPIManager.GetInstance().UserInfo.GachaPoints);
	}

	[Fact]
	public void DrawIsRefusedForWantOfPointsAndShortCpOffersTheDialog()
	{
		// 9 points and 49 CP are too few for either draw, so neither draw changes the item count
		// or the points.
		OpenGacha(9, 49);
		Tap("Controller/NormalGacha");
		Tap("Controller/NormalGacha/dialogRoot/Draw11");
		Tap("Controller/NormalGacha/dialogRoot/Draw12");

		Assert.Equal("Gacha", Application.loadedLevelName);
		Assert.Equal(itemsHeld, server.State.CharacterItems.Count);
		Assert.Equal(9, (int)user["gachaPoints"]);
		// What remains is the offer to buy CP; confirming it goes to ItemShop in CP shop mode,
		// passed on through SharedObjectManager.
		Assert.Equal("CPショップでCPを購入しますか？", GameObject.Find("YesNo Dialog UI(Clone)/messageLabel").GetComponent<UILabel>().text);
		Tap("YesNo Dialog UI(Clone)/rightButton");
		Assert.Equal("ItemShop", Application.loadedLevelName);
		Assert.Equal(ShopHUD.Mode.CPShop, SharedObjectManager.Get("ShopMode"));
	}

	[Fact]
	public void BoxShowsWhatIsLeftGreysWhenEmptyAndResets()
	{
		// An empty list under key "1/2" leaves the box with nothing in it before the scene loads.
		server.State.BoxGachas["1/2"] = new List<int>();
		OpenGacha(0, 0);
		var box = GameObject.Find("Controller/BoxGacha");
		// Worked: 0 left of 3 in Rarity3, and 6 in the whole box.
		Assert.Equal("0", GameObject.Find("Controller/BoxGacha/Rarity3/contentsLabel").GetComponent<UILabel>().text);
		Assert.Equal("/3", GameObject.Find("Controller/BoxGacha/Rarity3/totalLabel").GetComponent<UILabel>().text);
		Assert.Equal("/6", GameObject.Find("Controller/BoxGacha/boxTotalLabel").GetComponent<UILabel>().text);
		// The grey button and the dialog that does not open on a tap show that an empty box can't
		// be drawn.
		Assert.NotEqual(Color.white, GameObject.Find("Controller/BoxGacha/button").GetComponent<UISprite>().color);
		Tap("Controller/BoxGacha");
		Assert.Null(GameObject.Find("Controller/BoxGacha/dialogRoot"));

		// Opens the detail directly; its reset, once confirmed, refills the box to 6 and whitens
		// the button again.
		box.GetComponent<Gacha>().OpenBoxGachaDetail5();
		Tap("Controller/BoxGacha/boxGachaDetail/ResetButton");
		Tap("YesNo Dialog UI(Clone)/rightButton");

		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/BoxGacha/boxRemainLabel").GetComponent<UILabel>().text == "6", 100));
		Assert.Equal(Color.white, GameObject.Find("Controller/BoxGacha/button").GetComponent<UISprite>().color);
		Tap("Controller/BoxGacha");
		Assert.NotNull(GameObject.Find("Controller/BoxGacha/dialogRoot"));
		// After the reset a tap opens both the draw dialog and its explanation.
		Assert.NotNull(GameObject.Find("Controller/boxGachaExplainDialog"));
	}

	[Fact]
	public void BackKeyClosesTheExplanationThenTheBoxGachasDialogNotTheOtherTiles()
	{
		OpenGacha(0, 0);
		Tap("Controller/BoxGacha");
		// The first Escape closes only the explanation and leaves the dialog open; the second
		// closes the dialog.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.RunUntil(() => false, 5);
		Assert.Null(GameObject.Find("Controller/boxGachaExplainDialog"));
		Assert.NotNull(GameObject.Find("Controller/BoxGacha/dialogRoot"));

		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.RunUntil(() => false, 5);
		Assert.Null(GameObject.Find("Controller/BoxGacha/dialogRoot"));
	}

	[Fact]
	public void HistoryPagesAndWrapsAround()
	{
		for (int i = 0; i < 12; i++)
		{
			// Twelve logs, all at one time, with codes 8101 to 8105 in turn, fill two pages.
			var log = StandInServer.Obj();
			log["characterId"] = 1;
			log["createdAt"] = "2015-01-03 02:05:00";
			log["masterGachaDrawTypeCode"] = 11;
			log["masterItemCode"] = 8101 + i % 5;
			server.State.GachaLogs.Add(log);
		}
		OpenGacha(0, 0);
		Tap("Controller/HistoryButton");
		var page = GameObject.Find("Controller/HistoryDialog/pageLabel").GetComponent<UILabel>();
		// The page label is filled only when the request answers, so it is polled.
		Assert.True(EngineHost.RunUntil(() => page.text == "1/2ページ", 100));
		var dialog = GameObject.Find("Controller/HistoryDialog");
		// The record shows the date without leading zeros: "2015-01-03 02:05:00" becomes "2015/1/3
		// 2:05".
		Assert.Equal("2015/1/3 2:05", dialog.GetComponentInChildren<GachaHistoryRecord>().CreateAt);

		Tap("Controller/HistoryDialog/nextButton");
		Assert.True(EngineHost.RunUntil(() => page.text == "2/2ページ", 100));
		// Next on the last page wraps to the first, and back on the first wraps to the last.
		Tap("Controller/HistoryDialog/nextButton");
		Assert.True(EngineHost.RunUntil(() => page.text == "1/2ページ", 100));
		Tap("Controller/HistoryDialog/backButton");
		Assert.True(EngineHost.RunUntil(() => page.text == "2/2ページ", 100));
	}

	[Fact]
	public void HistoryPastTheLastPageShowsTheLast()
	{
		OpenGacha(0, 0);
		Tap("Controller/HistoryButton");
		var page = GameObject.Find("Controller/HistoryDialog/pageLabel").GetComponent<UILabel>();
		Assert.True(EngineHost.RunUntil(() => page.text == "1/1ページ", 100));

		bool answered = false;
		// The callback sets answered once the client logs the ListGachaLog call, and |= keeps it
		// set, so the test waits for the reply rather than a fixed time.
		Application.RegisterLogCallback((text, trace, type) => answered |= text.StartsWith("[API] ListGachaLog"));
		// Asks for page 3 of a history that has one page; after the answer the label must still
		// read 1/1.
		GameObject.Find("Controller/HistoryDialog").GetComponent<GachaHistoryDialog>().GetGachaHistory(3);
		Assert.True(EngineHost.RunUntil(() => answered, 100));
		EngineHost.RunUntil(() => false, 5);
		Assert.Equal("1/1ページ", page.text);
	}

	[Fact]
	public void BoxDrawRetriedAfterAFailureLowersTheStockOnce()
	{
		// Opened at the box gacha, whose draw dialog opens by itself.
		OpenGacha(0, 0, 2);
		// The server starts in maintenance, so the first draw request fails.
		server.State.Maintenance = true;
		// The first logged RpcException clears Maintenance, so the retry succeeds; &= with the
		// negation never sets it back to true.
		Application.RegisterLogCallback((text, trace, type) => server.State.Maintenance &= !text.StartsWith("RpcException"));
		Tap("Controller/BoxGacha/dialogRoot/Draw21");

		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "GachaPerformance", 100));
		// Client and server must agree on 5 left, and the tickets on 2, so the failed attempt took
		// nothing from the box.
		Assert.Equal(5, ((BOX_GACHA_DATA)SharedObjectManager.Get(Gacha.sharedKeyBoxGachaInfo)).contents_num);
		Assert.Equal(5, server.State.BoxGachas["1/2"].Count);
		Assert.Equal(2, (int)user["boxGachaTickets"]);
	}

	[Fact]
	public void HomeButtonHoldOpensTheSubMenuAndATapGoesHome()
	{
		OpenGacha(100, 0);
		Tap("Controller/NormalGacha");
		Tap("Controller/NormalGacha/dialogRoot/Draw11");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "GachaPerformance", 100));
		var home = GameObject.Find("Controller/HomeButton");

		// A press held for 30 before release counts as a hold: it opens the sub menu and switches
		// the button sprite.
		home.SendMessage("OnPress", true);
		EngineHost.RunUntil(() => false, 30);
		home.SendMessage("OnPress", false);
		Assert.NotNull(GameObject.Find("Controller/HomeButton/subMenuRoot"));
		Assert.Equal("button_return_off", home.GetComponentInChildren<UISprite>().spriteName);
		// A quick press and release closes the sub menu, and another one goes home.
		home.SendMessage("OnPress", true);
		home.SendMessage("OnPress", false);
		Assert.Null(GameObject.Find("Controller/HomeButton/subMenuRoot"));
		home.SendMessage("OnPress", true);
		home.SendMessage("OnPress", false);

		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
	}
}
