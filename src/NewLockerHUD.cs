using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Eagle;
using Eagle.UI;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The locker room, on the scene's root: the equipment by slot (main mode) or by sub-slot (sub
/// mode), the items of the chosen slot as cards, and the parameter window. A card puts its item on
/// or takes it off, or tells that the cost is over; going back to the top saves the equipment. The statics read the equipment as
/// it is being edited here.
/// </summary>
public class NewLockerHUD : UIBehaviour
{
	public enum eLOCKERSTATE
	{
		Top,
		MainSelecting,
		SubSelecting,
	}

	public enum eEQUIPMODE
	{
		BUY,
		MAIN,
		SUB,
	}

	public enum eSTATUDISPLAYTYPE
	{
		Now,
		Change,
	}

	public enum EquipResult
	{
		NotEnoughCost,
		NotEnoughSlot,
		Ok,
	}

	public static eLOCKERSTATE initialLockerState = eLOCKERSTATE.Top;
	public static eEQUIPMODE initialEquipMode = eEQUIPMODE.MAIN;
	public static ATTACH_POINT initalAttachPoint = ATTACH_POINT.UPPER_BODY;

	static CharacterEquipmentInfo equipment;

	[SerializeField] UICamera uiCamera;
	[SerializeField] LockerMainMenuPanel mainMenuPanel;
	[SerializeField] LockerSubSlotPanel subSlotPanel;
	[SerializeField] LockerSelectableItemListPanel itemListPanel;
	[SerializeField] LockerSelectableItemCardTable itemCardTable;
	[SerializeField] LockerStatusWindowPanel statusWindow;
	[SerializeField] LockerGetundressedPanel getundressedPanel;
	[SerializeField] LockerCostOverPanel costOverPanel;

	List<CharacterItemInfo> items;
	eLOCKERSTATE lockerState;
	eEQUIPMODE equipMode;
	ATTACH_POINT attachPoint;

	void Awake()
	{
		equipment = WebAPIManager.GetInstance().CharacterEquipmentInfo.Clone();
		lockerState = initialLockerState;
		equipMode = initialEquipMode;
		attachPoint = initalAttachPoint;
	}

	/// <summary>The items go in once the card table has laid out its pages, at the end of the first frame.</summary>
	IEnumerator Start()
	{
		LoadChildUI(uiCamera.transform, "UIs/HeaderUI/Header UI");
		costOverPanel.Hide();
		yield return new WaitForEndOfFrame();
		CharacterItemInfo.LoadItems(list => {
			items = list.FindAll(item => item.IsEquipment());
			ShowTop();
			SceneSelector.CloseNowLoading();
		});
	}

	static LEVEL_DATA LevelData
	{
		get { return MasterDataManager.Instance.Get<LevelTable>().Get(WebAPIManager.GetInstance().CharacterInfo.Level); }
	}

	public static int IndexOfMainSlotItem(CharacterItemInfo item, ATTACH_POINT point)
	{
		var main = equipment.GetSlot(point).MainCharacterItem;
		return main != null && main.Id == item.Id ? 0 : -1;
	}

	public static int IndexOfSubSlotItem(CharacterItemInfo item, ATTACH_POINT point)
	{
		return equipment.GetSlot(point).SubCharacterItems.FindIndex(sub => sub.Id == item.Id);
	}

	public static int SubSlotItemCount(ATTACH_POINT point)
	{
		return equipment.GetSlot(point).SubCharacterItems.Count;
	}

	public static int CanEquipSubslotCount(ATTACH_POINT point)
	{
		return point == ATTACH_POINT.ACCESSORY ? LevelData.accessory_subslot_count : LevelData.subslot_count;
	}

	static int TotalCost()
	{
		int cost = 0;
		for (var point = ATTACH_POINT.UPPER_BODY; point <= ATTACH_POINT.ACCESSORY; point++)
		{
			cost += equipment.GetSlot(point).GetTotalCost();
		}
		return cost;
	}

	/// <summary>Whether the item fits the slot being chosen: a free sub-slot, and the level's cost.</summary>
	public EquipResult CanEquip(CharacterItemInfo item)
	{
		var point = (ATTACH_POINT)item.GetItemData().attachPoint;
		var main = equipment.GetSlot(point).MainCharacterItem;
		int cost = TotalCost() + item.GetItemData().cost;
		if (lockerState == eLOCKERSTATE.SubSelecting)
		{
			if (SubSlotItemCount(point) >= CanEquipSubslotCount(point)) return EquipResult.NotEnoughSlot;
		}
		else if (main != null)
		{
			cost -= main.GetItemData().cost;
		}
		return cost > LevelData.cost ? EquipResult.NotEnoughCost : EquipResult.Ok;
	}

	/// <summary>A worn item comes off; another goes on the slot being chosen when it fits.</summary>
	public void OnClickSelectableItemCard(CharacterItemInfo item)
	{
		var point = (ATTACH_POINT)item.GetItemData().attachPoint;
		var slot = equipment.GetSlot(point);
		int subIndex = IndexOfSubSlotItem(item, point);
		if (IndexOfMainSlotItem(item, point) == 0)
		{
			slot.MainCharacterItem = null;
		}
		else if (subIndex >= 0)
		{
			slot.SubCharacterItems.RemoveAt(subIndex);
		}
		else
		{
			if (CanEquip(item) != EquipResult.Ok) return;
			if (lockerState == eLOCKERSTATE.SubSelecting) slot.SubCharacterItems.Add(item);
			else slot.MainCharacterItem = item;
		}
		ShowItems();
	}

	/// <summary>A tap on a card that the cost keeps from going on shows the cost-over panel.</summary>
	void OnClickCardButton(SelectableItemCard card)
	{
		if (!card.Selectable && CanEquip(card.ItemInfo) == EquipResult.NotEnoughCost) costOverPanel.Show();
	}

	/// <summary>Sent by a slot of the main menu, named after its attach point.</summary>
	void OnClickMainMenuParts(GameObject parts)
	{
		if (lockerState != eLOCKERSTATE.Top) return;
		attachPoint = (ATTACH_POINT)Enum.Parse(typeof(ATTACH_POINT), parts.name);
		if (equipMode == eEQUIPMODE.SUB)
		{
			lockerState = eLOCKERSTATE.SubSelecting;
			subSlotPanel.SetSubSlotAttachPoint(attachPoint);
			subSlotPanel.SetSubSlotBg(WebAPIManager.GetInstance().CharacterInfo.Level, MasterDataManager.Instance.Get<LevelTable>().SubslotOpenLevels(attachPoint), attachPoint);
			subSlotPanel.Show();
		}
		else
		{
			lockerState = eLOCKERSTATE.MainSelecting;
		}
		ShowItems();
	}

	void OnClickEquipModeButton()
	{
		if (lockerState != eLOCKERSTATE.Top) return;
		equipMode = equipMode == eEQUIPMODE.SUB ? eEQUIPMODE.MAIN : eEQUIPMODE.SUB;
		ShowTop();
	}

	/// <summary>Takes off every main item (main mode) or every sub-slot item (sub mode), and saves.</summary>
	void OnClickGetundressedButton()
	{
		for (var point = ATTACH_POINT.UPPER_BODY; point <= ATTACH_POINT.ACCESSORY; point++)
		{
			if (equipMode == eEQUIPMODE.SUB) equipment.GetSlot(point).SubCharacterItems.Clear();
			else equipment.GetSlot(point).MainCharacterItem = null;
		}
		Save(ShowTop);
	}

	void OnPressReturnButton()
	{
		if (lockerState == eLOCKERSTATE.Top)
		{
			SceneSelector.LoadMainMenu();
		}
		else
		{
			Save(ShowTop);
		}
	}

	void ShowTop()
	{
		lockerState = eLOCKERSTATE.Top;
		subSlotPanel.Hide();
		itemCardTable.RemoveAllItemCard();
		mainMenuPanel.SetBgMode(equipMode != eEQUIPMODE.SUB);
		mainMenuPanel.SetItemChange(attachPoint, false);
		Refresh();
	}

	void ShowItems()
	{
		mainMenuPanel.SetItemChange(attachPoint, true);
		itemCardTable.RemoveAllItemCard();
		items.FindAll(item => item.GetItemData().IsAttachPoint(attachPoint)).ForEach(itemCardTable.AddItemCard);
		foreach (var card in itemCardTable.GetComponentsInChildren<SelectableItemCard>())
		{
			UIEventListener.Get(card.CardButton).onClick = button => OnClickCardButton(card);
		}
		itemListPanel.SetItemListPanelPager(1, Math.Max(1, itemCardTable.CountOfActiveItemCardRoot()));
		if (lockerState == eLOCKERSTATE.SubSelecting)
		{
			mainMenuPanel.SetBgMode(false);
			subSlotPanel.ClearSubslotPanel();
			var subItems = equipment.GetSlot(attachPoint).SubCharacterItems;
			for (int i = 0; i < subItems.Count; i++) subSlotPanel.SetSubslotPanel(i, subItems[i]);
		}
		Refresh();
	}

	void Refresh()
	{
		mainMenuPanel.SetMainMenuPanel(equipment, equipMode != eEQUIPMODE.SUB);
		getundressedPanel.SetGetundressedButtonSprite(lockerState, equipMode);
		statusWindow.Show(WebAPIManager.GetInstance().CharacterEquipmentInfo, equipment,
			lockerState == eLOCKERSTATE.Top ? eSTATUDISPLAYTYPE.Now : eSTATUDISPLAYTYPE.Change);
	}

	/// <summary>The ids of the worn items, main or sub, slot by slot.</summary>
	static List<int> ItemIds(CharacterEquipmentInfo info, bool main)
	{
		var ids = new List<int>();
		for (var point = ATTACH_POINT.UPPER_BODY; point <= ATTACH_POINT.ACCESSORY; point++)
		{
			var slot = info.GetSlot(point);
			if (!main) ids.AddRange(slot.SubCharacterItems.Select(item => item.Id));
			else if (slot.MainCharacterItem != null) ids.Add(slot.MainCharacterItem.Id);
		}
		return ids;
	}

	/// <summary>Sends the edited equipment when it differs from the saved one, then goes on.</summary>
	void Save(Action onSaved)
	{
		var webAPI = WebAPIManager.GetInstance();
		var mainIds = ItemIds(equipment, true);
		var subIds = ItemIds(equipment, false);
		if (mainIds.SequenceEqual(ItemIds(webAPI.CharacterEquipmentInfo, true)) && subIds.SequenceEqual(ItemIds(webAPI.CharacterEquipmentInfo, false)))
		{
			onSaved();
			return;
		}
		webAPI.WebAPI.StartTask(
			webAPI.WebAPI.Interface.ChangeCharacterEquipmentAsync(webAPI.CharacterInfo.Id, mainIds, subIds).OnComplete(t => {
				if (t.IsCompleted)
				{
					webAPI.CharacterEquipmentInfo = t.Result.CharacterEquipmentInfo;
					equipment = webAPI.CharacterEquipmentInfo.Clone();
					onSaved();
				}
			}),
			() => Save(onSaved),
			true);
	}
}
