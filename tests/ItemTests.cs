/*
 * Drives the closet, avatar customize and locker scenes through their UI, then checks what the
 * client and server.State each hold afterwards. Every test logs in through the title with Enter,
 * which waits until the chosen scene's item cards exist. Tap sends a UI message and lets a few
 * steps pass so the reply and its UI can settle. Card and Text look objects up by item code and by
 * hierarchy path. The constructor runs before each test: it registers one player and stores that
 * player's login id in player prefs, which the title reads when it logs in.
 */
using System;
using System.Linq;
using Eagle;
using Example;
using Server;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ItemTests : GameTest
{
	/// <summary>
	/// Master item codes of two shirts among the player's items. SportShirt is held at least twice:
	/// Card(SportShirt, 1) finds a second copy, and the server still counts two after a refused
	/// sale.
	/// </summary>
	const int SportShirt = 101000200, ProShirt = 101000300;

	/// <summary>
	/// Each test starts with this one player at the GolfPlayTips tutorial step. A test that needs
	/// another step overwrites users[0]'s tutorialStep before calling Enter.
	/// </summary>
	public ItemTests()
	{
		Players.Add(server.State, "device/player", (int)TutorialStepID.GolfPlayTips);
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
	}

	// The player logs in from the title, reaches home, then goes to the scene until its cards are up.
	static void Enter(Action load)
	{
		Application.LoadLevel("Title");
		// RunUntil returns false when its limit runs out, so the assert fails the test instead of
		// clicking a title that has not finished.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/StartOKSprite") != null, 300));
		// The notice panel is looked up right after the start click, with no steps run in between,
		// so start must open it at once.
		GameObject.Find("GameStart Panel").SendMessage("OnClick");
		GameObject.Find("Controller/uiCamera/noticeWebPanelPrefab(Clone)/approveButton").SendMessage("OnClick");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 300));
		// load is a SceneSelector method such as LoadCloset, and it runs only once the main menu
		// is up.
		load();
		// Either card type counts. The closet and locker show SelectableItemCard, while avatar
		// customize shows AvatarCustomizeItemCard.
		Assert.True(EngineHost.RunUntil(() => Object.FindObjectsOfType<SelectableItemCard>().Length + Object.FindObjectsOfType<AvatarCustomizeItemCard>().Length > 0, 30));
		// The cards come in the frame that the panel starts; its Update shows the page in the next.
		EngineHost.Step();
	}

	static void Tap(GameObject button, string message = "OnClick")
	{
		button.SendMessage(message);
		// The condition is never true, so RunUntil always runs its full limit of three steps, and
		// the result is ignored.
		EngineHost.RunUntil(() => false, 3);
	}

	static SelectableItemCard Card(int code, int skip = 0)
	{
		// Matching cards are taken in the order FindObjectsOfType returns them, so skip 1 picks
		// the second copy. First throws when fewer than skip + 1 cards match.
		return Object.FindObjectsOfType<SelectableItemCard>().Where(card => card.ItemInfo.MasterItemCode == code).Skip(skip).First();
	}

	static string Text(string path)
	{
		// If the path or its label is missing, the test fails with an exception instead of getting
		// null back.
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	const string Closet = "Controller/camera2D/Item Select Panel(Clone)";

	[Fact]
	public void ClosetLocksAnItemAndSellsTwoForHalfTheirGold()
	{
		Enter(SceneSelector.LoadCloset);
		var panel = GameObject.Find(Closet);
		// The page label reads 1/1, so all of the player's cards fit on a single page.
		Assert.Equal("1/1", Text(Closet + "/pageLabel"));

		// In lock mode a tap toggles the card's lock and saves it, which is why exactly one server
		// item comes back locked.
		panel.SendMessage("OnChangeLockMode");
		Tap(Card(SportShirt).CardButton);
		Assert.True(Card(SportShirt).ItemInfo.Locked);
		Assert.Single(server.State.CharacterItems, item => (bool)item["locked"]);

		panel.SendMessage("OnChangeSellMode");
		// The first copy is locked, so the second copy and a ProShirt are chosen instead. Their
		// total of 600 plus the starting gold gives the 1600 checked below, so the player starts
		// with 1000.
		Tap(Card(SportShirt, 1).CardButton);
		Tap(Card(ProShirt).CardButton);
		Assert.Equal("600", Text(Closet + "/totalPriceLabel"));
		Tap(panel, "ConfirmSelectItemSell");
		// Selling a rare item first asks again, showing the rare-item message.
		Assert.Equal(TextManager.GetString("CLOSET_EXECUTION_MESSAGE_IN_THE_CASE_OF_RARE"), Text("Controller/camera2D/Sell Confirm Dialog(Clone)/checkMessage"));
		Tap(GameObject.Find("Controller/camera2D/Sell Confirm Dialog(Clone)"), "OnYesClick");

		Assert.Equal("1600", Text("Controller/camera2D/Header UI(Clone)/goldLabel"));
		// Of the two shirt codes, only the locked SportShirt is left on the server.
		Assert.Equal(new[] { SportShirt }, server.State.CharacterItems.Select(item => (int)item["masterItemCode"]).Where(code => code == SportShirt || code == ProShirt));
		Assert.Equal(4, Object.FindObjectsOfType<SelectableItemCard>().Length);
	}

	[Fact]
	public void ClosetDoesNotSellALockedItem()
	{
		Enter(SceneSelector.LoadCloset);
		var panel = GameObject.Find(Closet);
		panel.SendMessage("OnChangeLockMode");
		Tap(Card(SportShirt).CardButton);
		panel.SendMessage("OnChangeSellMode");

		// In sell mode the locked copy cannot be selected, so confirming with nothing chosen opens
		// no dialog and sells nothing.
		Tap(Card(SportShirt).CardButton);
		Tap(panel, "ConfirmSelectItemSell");

		// SelectNumber 0 and a total of 0 show the tap selected nothing, and the server keeps both
		// copies.
		Assert.Equal(0, Card(SportShirt).SelectNumber);
		Assert.Equal("0", Text(Closet + "/totalPriceLabel"));
		Assert.Null(GameObject.Find("Controller/camera2D/Sell Confirm Dialog(Clone)"));
		Assert.Equal(2, server.State.CharacterItems.Count(item => (int)item["masterItemCode"] == SportShirt));
	}

	[Fact]
	public void AvatarCustomizeBuysAHairWithCpAndWearsIt()
	{
		Enter(SceneSelector.LoadAvatarCustomize);
		// The card is picked by its price of 100 CP. Buying it leaves 0 CP, so the player starts
		// with exactly 100.
		var card = Object.FindObjectsOfType<AvatarCustomizeItemCard>().First(c => c.ItemLineupData.cp == 100);
		Tap(card.gameObject);
		Tap(GameObject.Find("Controller/selectItemInfo/buyPanel/buyButton"));
		Assert.Equal("0", Text("Controller/purchaseDialog/afterCpLabel"));
		Tap(GameObject.Find("Controller/purchaseDialog"), "OnYesClick");

		Assert.Equal(0, WebAPIManager.GetInstance().UserInfo.Cp);
		Assert.Equal(8000200, WebAPIManager.GetInstance().CharacterEquipmentInfo.Hair.MainCharacterItem.MasterItemCode);
		// The card is found again by its price rather than reused. IsEquiped then shows that the
		// purchase also put the hair on.
		card = Object.FindObjectsOfType<AvatarCustomizeItemCard>().First(c => c.ItemLineupData.cp == 100);
		Assert.True(card.IsEquiped);
	}

	[Fact]
	public void AvatarCustomizeRefusesAPartWhenCpIsShort()
	{
		// The server's CP is set before login, so the client's copy also reads 50, short of the
		// card's 100.
		server.State.Users[0]["cp"] = 50;
		Enter(SceneSelector.LoadAvatarCustomize);
		Tap(Object.FindObjectsOfType<AvatarCustomizeItemCard>().First(c => c.ItemLineupData.cp == 100).gameObject);
		Tap(GameObject.Find("Controller/selectItemInfo/buyPanel/buyButton"));

		// The client catches the shortfall: a YesNo dialog shows the not-enough message, no
		// purchase dialog opens, and the server still holds 50.
		Assert.Equal(TextManager.GetString("NOT_ENOUGH_CP_NO_SHOP_MESSAGE"), Text("Controller/uiCamera/YesNo Dialog UI(Clone)/messageLabel"));
		Assert.Null(GameObject.Find("Controller/purchaseDialog"));
		Assert.Equal(50, (int)server.State.Users[0]["cp"]);
	}

	[Fact]
	public void LockerEquipsAnItemWithinTheCostAndSavesTheEquipment()
	{
		Enter(SceneSelector.LoadLockerRoom);
		// The cost label fills in after the cards appear, so the test waits for it. 3 is the upper
		// body's cost as worn at the start.
		Assert.True(EngineHost.RunUntil(() => Text("Controller/mainMenuPanel/UPPER_BODY/costLabel") == "3", 30));
		Tap(GameObject.Find("Controller/mainMenuPanel/UPPER_BODY"));

		Tap(Card(SportShirt).CardButton);
		// Wearing the SportShirt raises the cost to 4.
		Assert.Equal("4", Text("Controller/mainMenuPanel/UPPER_BODY/costLabel"));
		// The ProShirt would go over the allowed cost. The cost-over panel opens, the label stays
		// at 4, and the SportShirt stays on.
		Tap(Card(ProShirt).CardButton);
		// The first time, an NPC window explains the cost.
		Assert.NotNull(GameObject.Find("Controller/costOverPanel"));
		Assert.NotNull(GameObject.Find("CommonNPCWindow"));
		Assert.Equal("4", Text("Controller/mainMenuPanel/UPPER_BODY/costLabel"));

		// Leaving with the return key saves the equipment. Both the server's equipment and the
		// client's CharacterEquipmentInfo then hold the SportShirt.
		Tap(GameObject.Find("Controller"), "OnPressReturnButton");
		int characterId = WebAPIManager.GetInstance().CharacterInfo.Id;
		Assert.Equal(SportShirt, (int)server.State.Equipment(characterId)["upperBody"]["mainCharacterItem"]["masterItemCode"]);
		Assert.Equal(SportShirt, WebAPIManager.GetInstance().CharacterEquipmentInfo.UpperBody.MainCharacterItem.MasterItemCode);
	}

	[Fact]
	public void LockerTutorialPointsAtTheFirstCardShown()
	{
		// The tutorial step is set on the server before Enter, so the login starts the locker
		// tutorial.
		server.State.Users[0]["tutorialStep"] = (int)TutorialStepID.Locker;
		Enter(SceneSelector.LoadLockerRoom);
		Tap(GameObject.Find("Controller/mainMenuPanel/UPPER_BODY"));

		// The tutorial FSM must point at the first card that GetComponentInChildren finds under
		// ItemCard Root: both its object and its CardButton.
		var first = GameObject.Find("Controller/itemCardTable/ItemCard Root").GetComponentInChildren<SelectableItemCard>();
		var variables = TutorialManager.Instance.Fsm.FsmVariables;
		Assert.Same(first.gameObject, variables.GetFsmGameObject("itemCard1ButtonParent").Value);
		Assert.Same(first.CardButton, variables.GetFsmGameObject("itemCard1Button").Value);
	}
}
