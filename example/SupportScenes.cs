// The support scenes and prefabs as their files hold them: Play Games button, config, code input, error screen, loading progress, contact form, transfer menu.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static class SupportScenes
	{
		/// <summary>The Play Games button opens the leaderboard; the prefabs wait out of sight.</summary>
		public static void Title(GameObject root)
		{
			root.transform.Find("googlePlayGameServiceAchievementsButton").gameObject.AddComponent<ShowLeaderBoardButton>();
			Example.Prefabs.Hide(root.GetComponent<TitleController>(), "noticeWebPanelPrefab", "smartictManualPrefab");
		}

		/// <summary>
		/// The config's panel, from its asset bundle, and a row for music and one for sound effects:
		/// a slider that tells the row of a change, a mute button, its hidden mute mark and three bars;
		/// a return button.
		/// </summary>
		public static void Config(GameObject root)
		{
			// The config's panel comes in an asset bundle.
			var panel = EngineHost.AddSceneComponent<InstantiateAssetBundle>(root);
			Example.Prefabs.Set(panel, "path", "UIs/ConfigUI");
			Example.Prefabs.Set(panel, "closeNowLoading", true);
			foreach (string type in new[] { "BGM", "SE" })
			{
				var row = new GameObject(type + " Volume");
				row.transform.parent = root.transform;
				var volume = EngineHost.AddSceneComponent<Volume>(row);
				Example.Prefabs.Set(volume, "type", Enum.Parse(volume.GetType().GetField("type", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).FieldType, type));
				var bars = new List<UISprite>();
				for (int i = 1; i <= 3; i++)
				{
					var bar = new GameObject("bar" + i).AddComponent<UISprite>();
					bar.transform.parent = row.transform;
					bars.Add(bar);
				}
				Example.Prefabs.Set(volume, "volumeSprites", bars);
				row.transform.Find("slider").GetComponent<UISlider>().eventReceiver = row;
				row.transform.Find("muteSprite").gameObject.SetActive(false);
			}
			// The return button and the back key go home.
			Example.Prefabs.Set(Example.Prefabs.Child(root.transform, "ReturnButton").gameObject.AddComponent<JumpScene>(), "sceneName", JumpScene.SceneName.MainMenu);
			Example.Prefabs.Set(EngineHost.AddSceneComponent<JumpSceneAndroidBack>(root), "sceneName", JumpScene.SceneName.MainMenu);
		}

		/// <summary>
		/// The code input: its 2D UI camera, a panel for each kind of code with an input for each of
		/// the code's parts (two for an invite code, three for a serial code, one for a pass code),
		/// and the send button.
		/// </summary>
		public static void CodeInput(GameObject root)
		{
			GameObject camera = Example.Prefabs.Path(root.transform, "Camera").gameObject;
			camera.layer = LayerMask.NameToLayer("2D UI");
			camera.AddComponent<UICamera>();
			foreach (var panel in new[] { new KeyValuePair<string, int>("inviteCodePanel", 2), new KeyValuePair<string, int>("serialCodePanel", 3), new KeyValuePair<string, int>("passCodePanel", 1) })
			{
				var codePanel = root.transform.Find(panel.Key).gameObject.AddComponent<CodeInputPanel>();
				var labels = new UILabel[panel.Value];
				for (int i = 0; i < labels.Length; i++)
				{
					Transform input = Example.Prefabs.Path(codePanel.transform, "Input " + (i + 1));
					input.gameObject.AddComponent<UIInput>();
					labels[i] = Example.Prefabs.Path(input, "Label").gameObject.AddComponent<UILabel>();
				}
				Example.Prefabs.Set(codePanel, "labels", labels);
			}
			Button(root.transform, Example.Prefabs.Path(root.transform, "Submit Button"), "OnPressSubmitButton");
		}

		/// <summary>The error screen: a tap anywhere goes back to the title.</summary>
		public static void Error(GameObject root)
		{
			Button(root.transform, new GameObject("Error Panel").transform, "OnStartClick");
		}

		/// <summary>
		/// The contact form (its fields where the form's code looks for them, its buttons, the types
		/// in its pull-down, its prefabs out of sight) and the transfer menu, which logs in.
		/// </summary>
		public static void Prefabs()
		{
			Resources.Load<SmartictMenu>("UIs/SmartictUI/Smartict Menu").GetComponent<SmartictLogin>();
			var nowLoading = Resources.Load<UpdateProgressLabel>("UIs/NowLoading");
			GameObject progress = Example.Prefabs.Path(nowLoading.transform, "Loading Camera/NowLoading Anchor/NowLoading Panel/progressLabel").gameObject;
			if (progress.GetComponent<UILabel>() == null)
			{
				progress.AddComponent<UILabel>();
			}
			var hud = Resources.Load<ContactHUD>("UIs/ContactUI/Contact HUD");
			Transform panel = hud.transform.Find("contactPanel");
			if (panel.Find("Contact Draggable Panel") != null)
			{
				return;
			}
			Example.Prefabs.Hide(hud, "yesNoDialogPrefab", "noticeWebPanelPrefab");
			// The panel finds its fields on these paths when it wakes: the blanks made for them go.
			Example.Prefabs.Part<ContactPanel>(panel.gameObject, "contactDraggablePanel", "userNameLabel", "teamNameLabel", "contactTypeLabel",
				"contactTextLabel", "contactTypeButtonBgSSpr", "contactTypeButtonBgLSpr", "contentTextBgSpr", "submitButtonMsg");
			Example.Prefabs.Path(panel, "Contact Draggable Panel").gameObject.AddComponent<UIDraggablePanel>();
			Transform contents = Example.Prefabs.Path(panel, "Contact Draggable Panel/Contact Draggable Panel Contents");
			Example.Prefabs.Path(contents, "User Name Root/User Name Label").gameObject.AddComponent<UILabel>();
			Example.Prefabs.Path(contents, "Team Name Root/Team Name Label").gameObject.AddComponent<UILabel>();
			Transform type = Example.Prefabs.Path(contents, "Contact Type Root/Contact Type Pull Down/Contact Type Button Main");
			Example.Prefabs.Path(type, "Contact Type  ButtonL/Contact Type Massage Label").gameObject.AddComponent<UILabel>();
			Example.Prefabs.Path(type, "Contact Type  ButtonL/Contact Type Button BgL").gameObject.AddComponent<UISprite>();
			Example.Prefabs.Path(type, "Contact Type ButtonS/Contact Type Button BgS").gameObject.AddComponent<UISprite>();
			Button(hud, Example.Prefabs.Path(type, "Contact Type ButtonS"), "OnClickButtonPullDown");
			Transform input = Example.Prefabs.Path(contents, "Contact Contents Root/Contact Contents Input");
			Example.Prefabs.Path(input, "Submit Text Label").gameObject.AddComponent<UILabel>();
			Example.Prefabs.Path(input, "Text Background").gameObject.AddComponent<UISprite>();
			input.gameObject.AddComponent<UIInput>();
			Example.Prefabs.Set(input.gameObject.AddComponent<ContactContensInput>(), "contactHUDObject", hud.gameObject);
			Button(hud, Example.Prefabs.Path(contents, "Submit Button"), "OnClickSendContact");
			Button(hud, Example.Prefabs.Path(hud.transform, "Close Button"), "OnClickCloseButton");
			Button(hud, Example.Prefabs.Path(hud.transform, "Privacy Policy Button"), "OnPrivacyPolicy");
			Example.Prefabs.Path(hud.transform, "Anchor").gameObject.AddComponent<UIAnchor>();
			Transform popup = ((GameObject)Example.Prefabs.Field(hud, "popupRootObj")).transform;
			foreach (string name in new[] { "不具合", "アカウント", "その他" })
			{
				Transform entry = Example.Prefabs.Path(popup, name);
				Example.Prefabs.Path(entry, "Label").gameObject.AddComponent<UILabel>().text = name;
				Button(hud, entry, "OnClickContentTypeL");
			}
		}


		static void Button(Component target, Transform button, string message)
		{
			var click = button.gameObject.AddComponent<UIButtonMessage>();
			click.target = target.gameObject;
			click.functionName = message;
		}

	}
}
