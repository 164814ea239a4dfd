// The gacha scenes as their files hold them: the tiles with their draw buttons, the box gacha's cards, detail and reset, the history dialog, the home button.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	public static partial class Prefabs
	{
		/// <summary>
		/// The Gacha scene: the normal gacha 1 (draw types 11: gacha points, 12: CP) and the box
		/// gacha 2 (21: box ticket); the explanation and the history hidden until asked for; the
		/// history and return buttons.
		/// </summary>
		public static void Gacha(GameObject root)
		{
			GachaTile(root, "NormalGacha", 1, new[] { 11, 12 }, false);
			GachaTile(root, "BoxGacha", 2, new[] { 21 }, true);
			root.transform.Find("boxGachaExplainDialog").gameObject.SetActive(false);
			var history = Child(root.transform, "HistoryDialog").gameObject;
			history.AddComponent<TweenScale>();
			EngineHost.AddSceneComponent<GachaHistoryDialog>(history);
			foreach (string button in new[] { "backButton", "nextButton" })
			{
				GameObject paging = history.transform.Find(button).gameObject;
				paging.AddComponent<BoxCollider>();
				var message = paging.AddComponent<UIButtonMessage>();
				message.target = history;
				message.functionName = button == "backButton" ? "OnBackButton" : "OnNextButton";
			}
			history.transform.Find("recordPrefab").gameObject.SetActive(false);
			history.SetActive(false);
			var open = Child(root.transform, "HistoryButton").gameObject.AddComponent<SetActiveButton>();
			((List<GameObject>)Field(open, "SetActiveObjectList")).Add(history);
			var back = Child(root.transform, "ReturnButton").gameObject.AddComponent<UIButtonMessage>();
			back.target = root;
			back.functionName = "OnPressReturnButton";
		}

		/// <summary>
		/// The performance scene's home button: a tap goes home, a hold opens the header's sub-menu
		/// (its effect's prefab out of sight).
		/// </summary>
		public static void GachaPerformance(GameObject root)
		{
			var home = Child(root.transform, "HomeButton").gameObject;
			home.AddComponent<UIImageButton>();
			Child(home.transform, "sprite").gameObject.AddComponent<UISprite>();
			Hide(EngineHost.AddSceneComponent<InstantiateLongPressEffect>(Child(home.transform, "pressEffect").gameObject), "effectPrefab");
			var button = EngineHost.AddSceneComponent<GachaHomeButton>(home);
			Replace(button, "subMenuPrefab", Resources.Load<SubMenuUI>("UIs/HeaderUI/SubMenu").gameObject);
			Replace(button, "subMenuTitlePrefab", Resources.Load("UIs/HeaderUI/SubMenuTitle"));
			Replace(button, "subMenuBGPrefab", Resources.Load("UIs/HeaderUI/SubMenuBG"));
			button.subMenuRoot.SetActive(false);
		}

		static void GachaTile(GameObject root, string name, int code, int[] drawTypes, bool box)
		{
			var tile = Child(root.transform, name).gameObject;
			tile.AddComponent<BoxCollider>();
			var gacha = EngineHost.AddSceneComponent<Gacha>(tile);
			Set(gacha, "gachaCodeMale", code);
			Set(gacha, "gachaCodeFemale", code);
			Set(gacha, "gachaTitleLabels", new[] { Child(tile.transform, "title").gameObject.AddComponent<UILabel>() });
			gacha.button.AddComponent<UISprite>();
			var dialogRoot = (GameObject)Field(gacha, "dialogRoot");
			dialogRoot.AddComponent<TweenScale>();
			foreach (int drawType in drawTypes)
			{
				var draw = EngineHost.AddSceneComponent<GachaExecuteButton>(Child(dialogRoot.transform, "Draw" + drawType).gameObject);
				Set(draw, "gachaDrawTypeCodeMale", drawType);
				Set(draw, "gachaDrawTypeCodeFemale", drawType);
				((List<GachaExecuteButton>)Field(gacha, "gachaExecuteButtons")).Add(draw);
				// The labels hold the scene's text, the draw type's cost and count (a point draw's cost is
				// for each draw); the button counts over a point draw's once the points buy a draw.
				var data = MasterDataManager.Instance.Get<GachaDrawTypeTable>().Get(drawType);
				((UILabel)Field(draw, "costLabel")).text = (drawType == 11 ? data.cost_value * data.draw_count : data.cost_value).ToString();
				((UILabel)Field(draw, "drawCountLabel")).text = data.draw_count.ToString();
			}
			dialogRoot.SetActive(false);
			var detail = (BoxGachaDetail)Field(gacha, "boxGachaDetail");
			detail.gameObject.SetActive(false);
			if (!box)
			{
				return;
			}
			for (int rarity = 3; rarity <= 5; rarity++)
			{
				Set(EngineHost.AddSceneComponent<BoxGachaRarityCard>(Child(tile.transform, "Rarity" + rarity).gameObject), "rarity", rarity);
			}
			var reset = Child(detail.transform, "ResetButton").gameObject.AddComponent<BoxGachaResetButton>();
			Set(reset, "gacha", gacha);
			Set(reset, "detail", detail);
		}
	}
}
