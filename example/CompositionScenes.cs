// The composition scene's objects that its file holds besides the root's HUD: the UI camera, the top buttons, and the normal and enchant views' prefabs with the children their parts look up by name.
using UnityEngine;

namespace Example
{
	public static class CompositionScenes
	{
		public static void Composition(GameObject root)
		{
			var hud = root.GetComponent<Composition2HUD>();
			var camera = (GameObject)Prefabs.Field(hud, "ui2dCamera");
			camera.layer = LayerMask.NameToLayer("2D UI");
			camera.AddComponent<UICamera>();
			var top = (GameObject)Prefabs.Field(hud, "compositionTopRoot");
			foreach (string[] button in new[] { new[] { "normalButton", "ShowNormal" }, new[] { "enchantButton", "OnEnchantButton" } })
			{
				var go = (GameObject)Prefabs.Field(hud, button[0]);
				go.transform.parent = top.transform;
				go.AddComponent<BoxCollider>();
				Prefabs.Button(go, root, button[1]);
			}
			Prefabs.Replace(hud, "compositionNormalPrefab", Normal());
			Prefabs.Replace(hud, "compositionEnchantPrefab", Enchant());
		}

		/// <summary>The base and material panels, the cards under the draggable list, the execute button.</summary>
		static GameObject Normal()
		{
			var view = Resources.Load<CompositionNormal>("UIs/Composition/Composition Normal");
			var table = (Composition2ItemCardTable)Prefabs.Field(view, "itemCardTable");
			if (Built(table)) return view.gameObject;
			var execution = ((GameObject)Prefabs.Field(view, "executionRoot")).transform;
			Prefabs.Button(Prefabs.Child(execution, "Execute Button").gameObject, view.gameObject, "OnClickExecuteButton");
			foreach (string label in new[] { "costLabel", "expLabel", "levelLabel", "skillUpLabel" })
			{
				((Component)Prefabs.Field(view, label)).transform.parent = execution;
			}
			BasePanel((Component)Prefabs.Field(view, "basePanel"));
			var elements = ((Component)Prefabs.Field(view, "elementsPanel")).transform;
			for (int i = 1; i <= 10; i++)
			{
				var card = At<Composition2ElementItemCard>(elements, "Element Celect Card/Card " + i).transform;
				foreach (string sprite in new[] { "Elements Icon Bg", "Elements Icon lock", "Elements Icon Rank", "Elements Icon Slot", "Elements Sekill Mark" })
				{
					At<UISprite>(card, sprite);
				}
				At<UITexture>(card, "Elements Item Icon");
				At<UILabel>(card, "Elements ItemLv Label");
				At<Transform>(card, "Elements LvMax Sprite");
				At<InstantiateItemDetailDialog>(card, "Elements Card Button");
				At<TweenAlpha>(card, "Bonus2");
			}
			CardTable(table).parent = ((Component)Prefabs.Field(view, "itemListDraggablePanel")).transform;
			BgPanel((Component)Prefabs.Field(view, "itemListBgPanel"));
			return view.gameObject;
		}

		/// <summary>
		/// The cards to choose from, the base and material side by side with the combine button, and the
		/// animation with its clip's events.
		/// </summary>
		static GameObject Enchant()
		{
			var view = Resources.Load<CompositionEnchant>("UIs/Composition/Composition Enchant");
			var select = (Component)Prefabs.Field(view, "selectItemRoot");
			var table = (Composition2ItemCardTable)Prefabs.Field(select, "itemCardTable");
			if (Built(table)) return view.gameObject;
			CardTable(table);
			BgPanel((Component)Prefabs.Field(select, "itemListBgPanel"));
			// The list's clip shows one page of 540 from the left edge.
			((UIPanel)Prefabs.Field(select, "itemListPanel")).clipRange = new Vector4(270f, 0f, 540f, 600f);
			var confirmation = (Component)Prefabs.Field(view, "confirmationRoot");
			Prefabs.Button((GameObject)Prefabs.Field(confirmation, "combinedButton"), view.gameObject, "OnClickCombinedButton");
			BasePanel((Component)Prefabs.Field(confirmation, "basePanel"));
			BasePanel((Component)Prefabs.Field(confirmation, "materialPanel"));
			var animation = (Component)Prefabs.Field(view, "enchantAnimation");
			BasePanel((Component)Prefabs.Field(animation, "compositionBasePanel"));
			var clip = new AnimationClip { length = 3f };
			string[] events = { "OnStartRandomAnimaiton", "OnStopIconAnimation", "OnSkipPoint", "OnFinishAnimation" };
			for (int i = 0; i < events.Length; i++)
			{
				clip.AddEvent(new AnimationEvent { functionName = events[i], time = 1.5f + i * 0.5f });
			}
			((Component)Prefabs.Field(animation, "animationEventReciever")).GetComponent<Animation>().clip = clip;
			return view.gameObject;
		}

		/// <summary>Whether the view's prefab is made already: it is kept until the engine is reset.</summary>
		static bool Built(Composition2ItemCardTable table)
		{
			return ((GameObject)Prefabs.Field(table, "itemCardRootBase")).GetComponents<Composition2ItemCardRoot>().Length > 0;
		}

		/// <summary>The table's layout and its first page of cards, which it copies to fill its pages.</summary>
		static Transform CardTable(Composition2ItemCardTable table)
		{
			table.gameObject.AddComponent<UITable>();
			var page = ((GameObject)Prefabs.Field(table, "itemCardRootBase")).AddComponent<Composition2ItemCardRoot>();
			// The card is saved inactive: a page takes an inactive card for a free one, and each user of
			// the card shows it when it sets its item.
			GameObject card = ItemScenes.Card();
			card.SetActive(false);
			Prefabs.Set(page, "itemCardPrefab", card);
			return table.transform;
		}

		static void BgPanel(Component panel)
		{
			At<UISprite>(panel.transform, "base Bg");
			At<UISprite>(panel.transform, "Flag");
			At<UILabel>(panel.transform, "Page Label");
		}

		/// <summary>An item's card with its level, parameters, skill, cost and name.</summary>
		static void BasePanel(Component panel)
		{
			Transform t = panel.transform;
			At<Transform>(t, "Base UnCelect");
			foreach (string sprite in new[] { "Base Icon Bg", "Base Icon lock", "Base Icon Rank", "Base Icon Slot" })
			{
				At<UISprite>(t, "Base Celect Root/Base ItemCard/" + sprite);
			}
			At<UILabel>(t, "Base Celect Root/Base ItemCard/Base ItemLv Label");
			At<UILabel>(t, "Base Celect Root/Base ItemCard/Base ItemLv Max Label");
			At<Transform>(t, "Base Celect Root/Base ItemCard/Base LvMax Sprite");
			At<UITexture>(t, "Base Celect Root/Base ItemCard/Bases Item Icon");
			At<InstantiateItemDetailDialog>(t, "Base Celect Root/Base ItemCard/Base Card Button");
			foreach (string root in new[] { "Base Celect Root/Base Parameter1 Root/Base Parameter1", "Base Celect Root/Base Change Parameter Root/Base Parameter2 Root/Base Parameter2" })
			{
				At<UISprite>(t, root + " Icon");
				At<UILabel>(t, root + " ParaName Label");
				At<UILabel>(t, root + " Value Label");
			}
			At<UILabel>(t, "Base Celect Root/Base Change Parameter Root/Base Skill Root/Base Skil Lv Value Label");
			At<UILabel>(t, "Base Celect Root/Base Change Parameter Root/Base Skill Root/Base Skill Name ");
			At<UITexture>(t, "Base Celect Root/Base Change Parameter Root/Base Skill Root/Skill/Skill Icon");
			At<UILabel>(t, "Base Celect Root/Base Cost1 Root/Base Cost1 Label");
			At<UILabel>(t, "Base Celect Root/Item Name Label");
		}

		/// <summary>The object at the path below the parent, made with the component if it is not there.</summary>
		static T At<T>(Transform parent, string path) where T : Component
		{
			foreach (string name in path.Split('/'))
			{
				parent = parent.Find(name) ?? Prefabs.Child(parent, name);
			}
			return parent.GetComponent<T>() ?? parent.gameObject.AddComponent<T>();
		}
	}
}
