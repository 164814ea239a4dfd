// What the shop scenes' files set on their roots before the roots wake: the 2D UI camera and the tab buttons.
using UnityEngine;

namespace Example
{
	public static class ShopScenes
	{
		/// <summary>
		/// The item shop's tabs: each button shows its screen and tells the HUD its mode; the cards
		/// and their dialogs are prefabs out of sight.
		/// </summary>
		public static void ItemShop(GameObject root)
		{
			AddCamera(root);
			var hud = root.GetComponent<ShopHUD>();
			Prefabs.Hide(((GameObject)Prefabs.Field(hud, "inventoryCardPrefab")).GetComponent<InventoryItemCard>(), "confirmDialog");
			Prefabs.Hide(((GameObject)Prefabs.Field(hud, "itemCardPrefab")).GetComponent<ShopItemCard>(), "confirmDialog");
			Prefabs.Hide(hud, "inventoryCardPrefab", "itemCardPrefab", "cpCardPrefab");
			string[] screens = { "inventoryGrid", "itemShopGrid", "cpShopGrid" };
			for (int i = 0; i < screens.Length; i++)
			{
				var tab = Prefabs.Child(root.transform, (ShopHUD.Mode)i + " Button").gameObject.AddComponent<ShopModeSwitchButton>();
				Prefabs.Set(tab, "mode", (ShopHUD.Mode)i);
				Prefabs.Set(tab, "sendMessage", "OnModeSwitch");
				Prefabs.Set(tab, "messageTarget", root);
				Prefabs.Set(tab, "activeSwitchObjects", new[] { root.transform.Find(screens[i]).gameObject });
			}
		}

		/// <summary>
		/// The trade shop's screen on the root, its top page with its banner, and the tab buttons, which the controller tells
		/// apart by their names; the card's prefab out of sight.
		/// </summary>
		public static void TradeShop(GameObject root)
		{
			AddCamera(root);
			// The screen is on the root, where the header's return goes: not the blank one made for the field.
			var controller = root.GetComponent<TradeShopController>();
			Object.DestroyImmediate(((Component)Prefabs.Field(controller, "hud")).gameObject);
			Prefabs.Set(controller, "hud", root.GetComponent<TradeShopHUD>());
			Prefabs.Hide(root.GetComponent<TradeShopHUD>(), "cardPrefab");
			Transform hud = root.transform;
			EngineHost.AddSceneComponent<InformationBanner>(Prefabs.Child(hud.Find("topPage"), "Information Banner").gameObject);
			Prefabs.Child(hud, "topButton");
			string[,] buttons = { { "topButton", "Top Button" }, { "equipButton", "Equip Button" }, { "combinedButton", "Combined Button" }, { "avaterButton", "Avater Button" }, { "itemButton", "Item Button" } };
			for (int i = 0; i < buttons.GetLength(0); i++)
			{
				GameObject button = hud.Find(buttons[i, 0]).gameObject;
				button.name = buttons[i, 1];
				var message = button.AddComponent<UIButtonMessage>();
				message.target = root;
				message.functionName = "OnModeSwitchClick";
			}
		}

		/// <summary>The camera that draws the 2D UI, which the header and the dialogs go under.</summary>
		internal static void AddCamera(GameObject root)
		{
			GameObject camera = Prefabs.Child(root.transform, "uiCamera").gameObject;
			camera.layer = LayerMask.NameToLayer("2D UI");
			camera.AddComponent<UICamera>();
		}
	}
}
