// The shop scenes' objects that their scene files hold besides the root's controllers: the UI camera and the tab buttons.
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static class ShopScenes
	{
		/// <summary>The camera that draws the 2D UI, which the header and the dialogs go under.</summary>
		public static void AddCamera(GameObject root)
		{
			var camera = new GameObject("uiCamera");
			camera.transform.parent = root.transform;
			camera.layer = LayerMask.NameToLayer("2D UI");
			camera.AddComponent<UICamera>();
		}

		/// <summary>The item shop's tabs: each button shows its screen and tells the HUD its mode.</summary>
		public static void AddModeButtons(GameObject root)
		{
			string[] screens = { "inventoryGrid", "itemShopGrid", "cpShopGrid" };
			for (int i = 0; i < screens.Length; i++)
			{
				var button = new GameObject(((ShopHUD.Mode)i) + " Button");
				button.transform.parent = root.transform;
				var tab = button.AddComponent<ShopModeSwitchButton>();
				Set(tab, "mode", (ShopHUD.Mode)i);
				Set(tab, "sendMessage", "OnModeSwitch");
				Set(tab, "messageTarget", root);
				Set(tab, "activeSwitchObjects", new[] { root.transform.Find(screens[i]).gameObject });
			}
		}

		/// <summary>The trade shop's tab buttons, which the controller tells apart by their names.</summary>
		public static void AddTradeButtons(GameObject root)
		{
			Transform hud = root.transform.Find("hud");
			var top = new GameObject("topButton");
			top.transform.parent = hud;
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

		static void Set(Component component, string field, object value)
		{
			component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
		}
	}
}
