using System;
using System.Linq;
using Eagle;
using Example;
using LitJson;
using Server;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class CompositionTests : GameTest
{
	/// <summary>
	/// Master item codes of the items the tests choose; the enchant tests expect GoldGloves to be
	/// below its level cap and GoldShirt to be a valid base.
	/// </summary>
	const int SportShirt = 101000200, ProShirt = 101000300, GoldShirt = 101000500, GoldPants = 102000500, GoldGloves = 104000500;
	/// <summary>
	/// Paths of the two composition views' clones; tests append child paths to them.
	/// </summary>
	const string Normal = "Controller/ui2dCamera/Composition Normal(Clone)/";
	const string Enchant = "Controller/ui2dCamera/Composition Enchant(Clone)/";

	public CompositionTests()
	{
		Players.Add(server.State, "device/player", (int)TutorialStepID.GolfPlayTips);
		// The title logs in with this id, so it has to equal the id given to Players.Add above.
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
	}

	JsonData User
	{
		// Looked up afresh on each read, so assertions see what a request changed on the server.
		get { return server.State.Users.Find(user => (string)user["loginId"] == "device/player"); }
	}

	JsonData Item(int code)
	{
		// Returns the first item with that master code, or null once none is left, which is how
		// the tests see that materials were used up.
		return server.State.CharacterItems.Find(item => (int)item["masterItemCode"] == code);
	}

	// The player logs in from the title, goes from home to composition and taps the top's button.
	static void Enter(string button)
	{
		Application.LoadLevel("Title");
		// The returned boolean is asserted so a stalled login fails here rather than at a later
		// Find on a missing object.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/StartOKSprite") != null, 300));
		GameObject.Find("GameStart Panel").SendMessage("OnClick");
		GameObject.Find("Controller/uiCamera/noticeWebPanelPrefab(Clone)/approveButton").SendMessage("OnClick");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 300));
		SceneSelector.LoadComposition();
		// The scene, its views and the items (each call answers within a frame).
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Composition", 300));
		// A condition that never holds lets the engine run out the whole count, giving the views
		// time to build before they are searched.
		EngineHost.RunUntil(() => false, 10);
		// The Now Loading overlay is closed once the items are loaded.
		Assert.Null(GameObject.Find("NowLoading(Clone)"));
		// The button is a child of compositionTopRoot, for example normalButton or enchantButton.
		Tap(GameObject.Find("Controller/compositionTopRoot/" + button));
	}

	// Enchant is explained once first.
	static void EnterEnchant()
	{
		Enter("enchantButton");
		// Closes the explanation dialog that enchant opens first, through its OK button.
		Tap(GameObject.Find("Controller/ui2dCamera/NPCWindow(Clone)/Dialog Center/Panel/Table/00Button Set1(Clone)/OK Button"));
	}

	static void Tap(GameObject button)
	{
		button.SendMessage("OnClick");
		// Each click is followed by a short fixed run of the engine before the caller checks the
		// result.
		EngineHost.RunUntil(() => false, 3);
	}

	static SelectableItemCard Card(int code, int skip = 0)
	{
		// Cards come in the order FindObjectsOfType returns them; skip picks a later copy of the
		// same code, and First throws if fewer than skip + 1 exist.
		return Object.FindObjectsOfType<SelectableItemCard>().Where(card => card.ItemInfo.MasterItemCode == code).Skip(skip).First();
	}

	static string Text(string path)
	{
		// Find gives null for a path that is not shown, so a missing label fails with an exception
		// rather than reading as empty text.
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	static void Yes()
	{
		// Confirms the open yes/no dialog with its right button.
		Tap(GameObject.Find("Controller/ui2dCamera/YesNo Dialog UI(Clone)/rightButton"));
	}

	[Fact]
	public void NormalCompositionLevelsTheBaseWithTwoMaterialsForGold()
	{
		Enter("normalButton");
		// The first card tapped becomes the base; the two sport shirts after it are materials, the
		// second one reached with skip 1.
		Tap(Card(ProShirt).CardButton);
		Tap(Card(SportShirt).CardButton);
		Tap(Card(SportShirt, 1).CardButton);
		// Worked numbers: two materials cost 400 and give 600 experience, taking the base from
		// level 1 to 4.
		Assert.Equal("400", Text(Normal + "executionRoot/costLabel"));
		Assert.Equal("+600", Text(Normal + "executionRoot/expLabel"));
		Assert.Equal("Lv1 → Lv4", Text(Normal + "executionRoot/levelLabel"));

		Tap(GameObject.Find(Normal + "executionRoot/Execute Button"));
		Yes();

		Assert.Equal(4, (int)Item(ProShirt)["level"]);
		// 120 is the experience held within level 4 after the 600 gained.
		Assert.Equal(120, (int)Item(ProShirt)["experience"]);
		Assert.Null(Item(SportShirt));
		// Gold left after paying the 400 cost; the header label must show the same value.
		Assert.Equal(600, (int)User["gold"]);
		Assert.Equal("600", Text("Controller/ui2dCamera/Header UI(Clone)/goldLabel"));
		Assert.StartsWith("Lv1 → Lv4", Text("Controller/ui2dCamera/YesNo Dialog UI(Clone)/messageLabel"));
		// The count kept in PlayerPrefs goes up once per executed normal composition.
		Assert.Equal(1, PlayerPrefsManager.GetInt<PlayerPrefsManager.UserKey>(PlayerPrefsManager.UserKey.NormalCompositionCount));
	}

	[Fact]
	public void TheFirstBaseListShowsEveryItemOnItsPages()
	{
		// Ten more sport shirts make 16 cards in the scene, enough that the list needs a second
		// page.
		for (int i = 0; i < 10; i++) server.State.GiveItem((int)User["selectedCharacterId"], SportShirt, 1);
		Enter("normalButton");
		Assert.Equal(16, Object.FindObjectsOfType<SelectableItemCard>().Length);
		Assert.Equal("1/2", Text(Normal + "itemListBgPanel/Page Label"));
	}

	[Fact]
	public void AMaterialThatTheGoldDoesNotCoverCannotBeChosen()
	{
		// Worked: 300 gold covers one material at 200 but not a second, which would bring the cost
		// to 400.
		User["gold"] = 300;
		Enter("normalButton");
		Tap(Card(ProShirt).CardButton);
		Tap(Card(SportShirt).CardButton);
		var second = Card(SportShirt, 1);
		// The second copy is marked unselectable with the "Non Gold" warning sprite.
		Assert.False(second.Selectable);
		Assert.Equal("Non Gold", second.transform.Find("warning").GetComponent<UISprite>().spriteName);

		// Tapping it anyway must leave the cost at the single material's 200.
		Tap(second.CardButton);

		Assert.Equal("200", Text(Normal + "executionRoot/costLabel"));
	}

	[Fact]
	public void EnchantShowsItsRangeThenGivesTheBaseItsParameterAndUsesUpTheMaterial()
	{
		// Adds the stock that the enchant tests rely on, among them the gold shirt, pants and
		// gloves.
		Players.AddVeteranStock(server.State, "device/player");
		EnterEnchant();
		Tap(Card(GoldShirt).CardButton);
		// Choosing the base alone already shows the possible power gain as a range.
		Assert.Equal("+5~15", Text(Enchant + "parameterPanel/paramLabelPower"));
		Tap(Card(GoldPants).CardButton);
		Tap(GameObject.Find(Enchant + "confirmationRoot/combinedButton"));
		Yes();

		// The test does not fix the value, so it is read from the server row and then compared
		// with what the animation shows.
		int value = (int)Item(GoldShirt)["enchantValue"];
		Assert.Null(Item(GoldPants));
		// 7000 gold remain after the enchant is paid for.
		Assert.Equal(7000, (int)User["gold"]);
		Assert.Equal(value.ToString(), Text(Enchant + "enchantAnimation/enchantValue"));

		// The card's parameter is checked only after the animation object has been destroyed.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(Enchant + "enchantAnimation") == null, 300));
		Assert.Equal(value, Card(GoldShirt).ItemInfo.GetEnchantParam());
		Assert.Equal("7000", Text("Controller/ui2dCamera/Header UI(Clone)/goldLabel"));
	}

	[Fact]
	public void AnEnchantBaseBelowItsLevelCapCannotBeChosen()
	{
		Players.AddVeteranStock(server.State, "device/player");
		EnterEnchant();
		// Unselectable before the tap, and after it the base slot still shows its unselected
		// marker.
		Assert.False(Card(GoldGloves).Selectable);

		Tap(Card(GoldGloves).CardButton);

		Assert.NotNull(GameObject.Find(Enchant + "confirmationRoot/basePanel/Base UnCelect"));
		// The card list keeps this order, compared element by element, so the refused tap moved
		// nothing.
		Assert.Equal(new[] { GoldShirt, GoldGloves, GoldPants }, Object.FindObjectsOfType<SelectableItemCard>().Select(card => card.ItemInfo.MasterItemCode));
	}

	[Fact]
	public void FilterPanelSlidesByItsWidthFromWhereItStandsAndBack()
	{
		// Builds the panel by hand; the width it slides by is the x scale of Bg Filter two levels
		// below it.
		var panel = new GameObject("Filter Panel");
		panel.transform.localPosition = new Vector3(100f, 20f, 0f);
		var bg = new GameObject("Bg Filter");
		bg.transform.parent = new GameObject("Button Bgslide").transform;
		bg.transform.parent.parent = panel.transform;
		bg.transform.localScale = new Vector3(300f, 40f, 1f);
		panel.AddComponent<CompositionItemFilterPanel>();

		Tap(panel);
		EngineHost.RunUntil(() => false, 60);
		// Worked: the start x of 100 minus the width of 300 gives -200, with y and z untouched;
		// Assert.Equal uses Equals, which needs exact components.
		Assert.Equal(new Vector3(-200f, 20f, 0f), panel.transform.localPosition);
		Tap(panel);
		EngineHost.RunUntil(() => false, 60);
		// A second tap slides it back to where it stood.
		Assert.Equal(new Vector3(100f, 20f, 0f), panel.transform.localPosition);
	}
}
