// The item scenes' objects that their scene files hold besides the root's controllers: the UI camera, the prefabs the controllers hold, the buttons.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	public static class ItemScenes
	{
		/// <summary>
		/// An item card's prefab: its button sends the tap to the card; the parameter switcher's two sides,
		/// the enchant's icon and value within its enchant side; the sub-parameter's within its root.
		/// </summary>
		internal static GameObject Card()
		{
			var card = Resources.Load<SelectableItemCard>("UIs/Items/Selectable Item Card");
			if (card.transform.Find("Root") == null)
			{
				Transform sides = Prefabs.Child(card.transform, "Root");
				Transform enchant = Prefabs.Child(sides, "Enchant");
				((Component)Prefabs.Field(card, "enchantIcon")).transform.parent = enchant;
				((Component)Prefabs.Field(card, "enchantLabel")).transform.parent = enchant;
				Prefabs.Child(sides, "Normal");
				Prefabs.Under(card, "param2Root", "param2Icon", "param2Label");
				Prefabs.Button(card.CardButton, card.gameObject, "OnClickSelectableItemCard");
			}
			return card.gameObject;
		}

		static void UiCamera(Component hud, string field)
		{
			((Component)Prefabs.Field(hud, field)).gameObject.layer = LayerMask.NameToLayer("2D UI");
		}

		/// <summary>
		/// The closet's header and item panel, whose pages, cards and sale dialog (ten icons) are prefabs
		/// too; its sort and filter buttons name their first choice (the seed's words); the prefabs wait
		/// out of sight.
		/// </summary>
		public static void Closet(GameObject root)
		{
			var hud = root.GetComponent<ClosetHUD>();
			UiCamera(hud, "camera2D");
			var panel = Resources.Load<ClosetItemSelectPanel>("UIs/Closet/Item Select Panel");
			var dialog = Resources.Load<ItemSellConfirmDialog>("UIs/Closet/Sell Confirm Dialog");
			var icons = (List<GameObject>)Prefabs.Field(dialog, "iconList");
			if (icons.Count == 0)
			{
				for (int i = 0; i < 10; i++)
				{
					Transform icon = Prefabs.Child(dialog.transform, "Icon " + i);
					Prefabs.Child(icon, "Elements Icon Bg").gameObject.AddComponent<UISprite>();
					Prefabs.Child(icon, "Elements Icon Rank").gameObject.AddComponent<UISprite>();
					Prefabs.Child(icon, "Elements Item Icon").gameObject.AddComponent<UITexture>();
					icon.gameObject.SetActive(false);
					icons.Add(icon.gameObject);
				}
				((GameObject)Prefabs.Field(panel, "itemCardPagePrefab")).AddComponent<BoxCollider>();
				Prefabs.Hide(panel, "itemCardPagePrefab");
				Prefabs.Replace(panel, "selectableItemCardPrefab", Card());
				Prefabs.Replace(panel, "sellConfirmDialogPrefab", dialog.gameObject);
				// The hint label is the HUD's hint, which it gives the panel.
				Prefabs.Replace(panel, "closetHintLabel", null);
				((UILabel)Prefabs.Field(Prefabs.Field(panel, "sort"), "label")).text = "入手順";
				((UILabel)Prefabs.Field(Prefabs.Field(panel, "filter"), "label")).text = "すべて";
			}
			Prefabs.Replace(hud, "itemSelectPrefab", panel.gameObject);
			Prefabs.Replace(hud, "headerPrefab", Resources.Load<HeaderUI>("UIs/HeaderUI/Header UI").gameObject);
			Prefabs.Hide(hud, "backgroundPrefab", "hintPrefab", "itemDetailDialogPrefab", "confirmDialogPrefab", "chatPrefab");
		}

		/// <summary>
		/// The card prefab with its marks and price hidden, the tabs by attach point, and the chosen
		/// item's panel: its price and buy button within its buy panel, its equip button.
		/// </summary>
		public static void AvatarCustomize(GameObject root)
		{
			var controller = root.GetComponent<AvatarCustomizeController>();
			UiCamera(controller, "uiCamera");
			var card = Resources.Load<AvatarCustomizeItemCard>("UIs/AvatarCustomize/Item Card");
			foreach (string mark in new[] { "havingMark", "equipedMark", "fittingMark", "saleFlagRoot", "priceRoot", "lockIcon" })
			{
				((GameObject)Prefabs.Field(card, mark)).SetActive(false);
			}
			Prefabs.Replace(controller, "itemCardPrefab", card.gameObject);
			foreach (string tab in new[] { "HAIR", "FACE" })
			{
				Prefabs.Button(Prefabs.Child(root.transform, tab).gameObject, root, "OnClickAttachPointButton");
			}
			var info = (AvatarCustomizeSelectItemInfo)Prefabs.Field(controller, "selectItemInfo");
			Prefabs.Under(info, "buyPanel", "cpLabel", "buyButton");
			Prefabs.Button((GameObject)Prefabs.Field(info, "buyButton"), root, "OnClickBuyButton");
			Prefabs.Button((GameObject)Prefabs.Field(info, "equipPanel"), root, "OnClickEquipButton");
		}

		/// <summary>
		/// The locker's slots named by attach point, the sub-slot panel's slide and four sub-slots, the
		/// first page of cards, the pager label, the undress and mode buttons.
		/// </summary>
		public static void LockerRoom(GameObject root)
		{
			var hud = root.GetComponent<NewLockerHUD>();
			UiCamera(hud, "uiCamera");
			var menu = (Component)Prefabs.Field(hud, "mainMenuPanel");
			string[,] slots = { { "topsParts", "UPPER_BODY" }, { "bottomParts", "LOWER_BODY" }, { "headParts", "HEAD" }, { "handParts", "HANDS" }, { "shoesParts", "FEET" }, { "clubParts", "CLUB" }, { "acceParts", "ACCESSORY" } };
			for (int i = 0; i < slots.GetLength(0); i++)
			{
				GameObject parts = ((Component)Prefabs.Field(menu, slots[i, 0])).gameObject;
				parts.name = slots[i, 1];
				parts.AddComponent<InstantiateItemDetailDialog>();
				Prefabs.Button(parts, root, "OnClickMainMenuParts");
			}
			var subSlotPanel = (Component)Prefabs.Field(hud, "subSlotPanel");
			Prefabs.Child(subSlotPanel.transform, "Slot DraggablePanel");
			// Its slide, whose end tells the panel it is open or closed.
			var slide = subSlotPanel.gameObject.AddComponent<TweenPosition>();
			slide.duration = 0.3f;
			slide.eventReceiver = subSlotPanel.gameObject;
			slide.callWhenFinished = "OnFinishTween";
			var subSlots = new LockerSubSlot[4];
			for (int i = 0; i < subSlots.Length; i++)
			{
				subSlots[i] = EngineHost.AddSceneComponent<LockerSubSlot>(Prefabs.Child(subSlotPanel.transform, "Sub Slot " + i).gameObject);
				Prefabs.Replace(subSlots[i], "itemCardPrefab", Card());
			}
			Prefabs.Set(subSlotPanel, "subSlots", subSlots);
			var table = (Component)Prefabs.Field(hud, "itemCardTable");
			var page = EngineHost.AddSceneComponent<LockerSelectableItemCardRoot>(Prefabs.Child(table.transform, "ItemCard Root").gameObject);
			Prefabs.Replace(page, "itemCardPrefab", Card());
			Prefabs.Child(((Component)Prefabs.Field(hud, "itemListPanel")).transform, "Page Label").gameObject.AddComponent<UILabel>();
			Transform undress = Prefabs.Child(((Component)Prefabs.Field(hud, "getundressedPanel")).transform, "Getundressed Button");
			Prefabs.Child(undress, "Spritetext Getundressed").gameObject.AddComponent<UISprite>();
			Prefabs.Button(undress.gameObject, root, "OnClickGetundressedButton");
			Prefabs.Button(Prefabs.Child(root.transform, "Equip Mode Button").gameObject, root, "OnClickEquipModeButton");
		}
	}
}
