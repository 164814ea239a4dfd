// The prefabs, as the engine would load them from the game's files: the components and children that the game's code finds on them.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static partial class Prefabs
	{
		/// <summary>
		/// Puts the components on the placeholder prefabs that the game loads by path. The engine
		/// forgets loaded prefabs on a reset, so this runs at each scene load.
		/// </summary>
		public static void Load()
		{
			// The header's menu button (a tap, or a hold that opens the sub-menu) and its return button.
			var header = Resources.Load<HeaderUI>("UIs/HeaderUI/Header UI");
			if (header.menuButton.GetComponents<UIButtonMessage>().Length == 0)
			{
				Button(header.menuButton, header.gameObject, "OnClickSubMenuButton");
				header.menuButton.AddComponent<HeaderHomeButton>();
				Button(header.returnButton, header.gameObject, "OnPressReturnButton");
				// The stamina countdown's label, hidden with it at full stamina.
				((Component)Field(header, "staminaCountDownLabel")).transform.parent = ((GameObject)Field(header, "staminaCountDown")).transform;
				// The hold effect's prefab out of sight.
				Hide((Component)Field(header, "instantiatePressEffect"), "effectPrefab");
			}
			Resources.Load<GuildChatUI>(GuildChatUI.chatUIPath);
			TeamScenes.Chat();
			// The login bonus waits with its stamps, its reward pop-up and its touch panel hidden, its card prefab out of sight.
			var loginBonus = Resources.Load<LoginBonus>("UIs/LoginBonusHUD/Login Bonus HUD");
			((GameObject)Field(((GameObject)Field(loginBonus, "rewardCardPref")).GetComponent<DayRewardCard>(), "stamp")).SetActive(false);
			Hide(loginBonus, "rewardCardPref");
			((GameObject)Field(loginBonus, "itemGetPanel")).SetActive(false);
			((Component)Field(loginBonus, "touchPanel")).gameObject.SetActive(false);
			// The yes/no dialog's buttons say yes and no (the seed's words) unless its caller names them;
			// each label is on its button, hidden with it.
			var yesNo = Resources.Load<YesNoDialogPanel>("UIs/Shareds/YesNo Dialog UI");
			((UILabel)Field(yesNo, "rightButtonLabel")).text = "はい";
			((UILabel)Field(yesNo, "leftButtonLabel")).text = "いいえ";
			((UILabel)Field(yesNo, "rightButtonLabel")).transform.parent = ((GameObject)Field(yesNo, "rightButton")).transform;
			((UILabel)Field(yesNo, "leftButtonLabel")).transform.parent = ((GameObject)Field(yesNo, "leftButton")).transform;
			// The sub-menu's shortcut buttons, each sending OnClickShotcutButton to the sub-menu; its web
			// page's prefab out of sight.
			var subMenu = Resources.Load<SubMenuUI>("UIs/HeaderUI/SubMenu");
			if (subMenu.transform.Find("Menu Button Panel") == null)
			{
				Transform grid = Child(Child(subMenu.transform, "Menu Button Panel"), "Menu Button Grid");
				foreach (string name in ((Dictionary<string, string>)Field(subMenu, "senderToProcDict")).Keys)
				{
					Button(Child(grid, name).gameObject, subMenu.gameObject, "OnClickShotcutButton");
				}
				Hide(subMenu, "noticeWebPanelPrefab");
			}
		}

		/// <summary>
		/// MainMenu's controller holds the home HUD (its 2D UI camera, the banner, the profile and
		/// encounter buttons, the closed sub-menus and mini profile) and the avatar carousel with five
		/// places; the web page's and the avatar's prefabs out of sight.
		/// </summary>
		public static void MainMenu(GameObject root)
		{
			var hud = Resources.Load<MainMenuHUD>("MainMenu/Main Menu HUD");
			if (hud.transform.Find("ui2dCamera/Information Banner") == null)
			{
				hud.ui2dCamera.layer = LayerMask.NameToLayer("2D UI");
				hud.ui2dCamera.GetComponent<UICamera>();
				// The sub-menus and the mini profile wait closed.
				foreach (string closed in new[] { "playSubMenuButton", "propertySubMenuButton", "miniProfileWindow" })
				{
					((Component)Field(hud, closed)).gameObject.SetActive(false);
				}
				((GameObject)Field(hud, "encountButton")).AddComponent<EncountButton>();
				EngineHost.AddSceneComponent<ProfileButton>(Child(hud.ui2dCamera.transform, "Profile Button").gameObject);
				// A balloon's name and power labels; the balloon prefab out of sight.
				var balloon = ((GameObject)Field(hud.Balloons, "mainMenuBalloonPrefab")).GetComponent<MainMenuBalloon>();
				((List<UILabel>)Field(balloon, "nameLabels")).Add(Child(balloon.transform, "nameLabel").gameObject.AddComponent<UILabel>());
				((List<UILabel>)Field(balloon, "paraLabels")).Add(Child(balloon.transform, "paraLabel").gameObject.AddComponent<UILabel>());
				Hide(hud.Balloons, "mainMenuBalloonPrefab");
				Hide(hud, "noticeWebPanelPrefab");
				var banner = EngineHost.AddSceneComponent<InformationBanner>(Child(hud.ui2dCamera.transform, "Information Banner").gameObject);
				// The three banners side by side in the draggable panel, which centres the nearest one when a
				// drag ends; a finger's drag on the banner moves the panel.
				var panel = (UIDraggablePanel)Field(banner, "bannerPanel");
				panel.panel.clipRange = new Vector4(0f, 0f, 560f, 200f);
				panel.relativePositionOnReset = new Vector2(0.5f, 0.5f);
				panel.gameObject.AddComponent<UICenterOnChild>();
				string[] sides = { "bannerObjectLeft", "bannerObjectCenter", "bannerObjectRight" };
				for (int i = 0; i < sides.Length; i++)
				{
					var side = ((GameObject)Field(banner, sides[i])).transform;
					side.parent = panel.transform;
					side.localPosition = new Vector3((i - 1) * 560f, 0f, 0f);
					side.localScale = new Vector3(560f, 200f, 1f);
				}
				banner.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = panel;
				var dots = ((UIGrid)Field(banner, "dotsGrid")).transform;
				for (int i = 0; i < 5; i++)
				{
					Child(dots, "Dot " + i).gameObject.AddComponent<UISprite>();
				}
			}
			var avatars = Resources.Load<MainMenuAvatarList>("MainMenu/Main Menu Avatar List");
			var locators = (Transform)Field(avatars, "avatarLocatorRoot");
			while (locators.childCount < 5)
			{
				double angle = locators.childCount * System.Math.PI * 2 / 5;
				Child(locators, "Locator " + locators.childCount).localPosition = new Vector3((float)System.Math.Sin(angle) * 2f, 0f, 2f - (float)System.Math.Cos(angle) * 2f);
			}
			Hide(avatars, "avatarPrefab");
			var controller = root.GetComponent<MainMenuController>();
			Replace(controller, "mainMenuHudPrefab", hud.gameObject);
			Replace(controller, "mainMenuAvatarPrefab", avatars.gameObject);
		}

		internal static Transform Child(Transform parent, string name)
		{
			var child = new GameObject(name).transform;
			child.parent = parent;
			return child;
		}

		/// <summary>The object at the path under the parent, made where it is not yet there.</summary>
		internal static Transform Path(Transform parent, string path)
		{
			foreach (string name in path.Split('/'))
			{
				var child = parent.Find(name);
				if (child == null)
				{
					child = new GameObject(name).transform;
					child.parent = parent;
				}
				parent = child;
			}
			return parent;
		}

		internal static void Button(GameObject button, GameObject target, string functionName)
		{
			var message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = functionName;
		}

		internal static object Field(object target, string name)
		{
			return FieldOf(target, name).GetValue(target);
		}

		internal static void Set(object target, string name, object value)
		{
			FieldOf(target, name).SetValue(target, value);
		}

		// The target's field of that name, a base class's private one too.
		static FieldInfo FieldOf(object target, string name)
		{
			for (var type = target.GetType(); ; type = type.BaseType)
			{
				var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (field != null)
				{
					return field;
				}
			}
		}

		/// <summary>Moves the prefabs that the fields hold out of sight, under a hidden "Prefabs" object.</summary>
		internal static void Hide(Component owner, params string[] fields)
		{
			var holder = owner.transform.Find("Prefabs");
			if (holder == null)
			{
				holder = Child(owner.transform, "Prefabs");
				holder.gameObject.SetActive(false);
			}
			foreach (string field in fields)
			{
				TransformOf(owner, field).parent = holder;
			}
		}

		/// <summary>
		/// The prefab's component, its fields that would name objects of a scene (or that it finds
		/// itself) left empty.
		/// </summary>
		internal static void Part<T>(GameObject prefab, params string[] sceneFields) where T : Component
		{
			var part = prefab.GetComponent<T>();
			foreach (string field in sceneFields)
			{
				Replace(part, field, null);
			}
		}

		/// <summary>Puts the objects that the fields hold inside the one that the parent field holds.</summary>
		internal static void Under(Component owner, string parent, params string[] fields)
		{
			foreach (string field in fields)
			{
				TransformOf(owner, field).parent = TransformOf(owner, parent);
			}
		}

		static Transform TransformOf(Component owner, string field)
		{
			var value = Field(owner, field);
			return value is Component ? ((Component)value).transform : ((GameObject)value).transform;
		}

		/// <summary>Points the field at the object the scene shares, in place of the blank one made for it.</summary>
		internal static void Replace(Component owner, string field, Object value)
		{
			var blank = Field(owner, field);
			Object.DestroyImmediate(blank is Component ? ((Component)blank).gameObject : (Object)blank);
			Set(owner, field, value);
		}
	}
}
