/*
 * Runs the trade shop screen: Start loads the character's items, then the trade log, then builds
 * the lineups, and button clicks switch the HUD between modes. Lineups are filtered by character
 * gender, split by lineup_type 1 to 4 into four lists, sorted by lineup_order, and empty lists
 * disable their mode buttons. RequestTradeItem checks EP and rare EP, counts what the user holds
 * of the reward, and after HUD confirmation buys it, updating user info, cached items and the
 * trade log. tradeLogs holds one lineup code per trade, so a code's number of entries is its trade
 * count.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Solleren.Eagle.Network;

public class TradeShopController : MonoBehaviour
{
	/// <summary>
	/// Tells the HUD which lineup list to show; Top passes no list.
	/// </summary>
	public enum Mode
	{
		Top,
		Equipment,
		Composition,
		AvatarCustomize,
		ConsumableItem,
	}

	[SerializeField] private TradeShopHUD hud;
	[SerializeField] public LoadSceneBaseUIs sceneBaseUI;
	private List<int> tradeLogs = new List<int>();
	private List<TRADE_SHOP_LINEUP_DATA> equipmentLineups;
	private List<TRADE_SHOP_LINEUP_DATA> compositionLineups;
	private List<TRADE_SHOP_LINEUP_DATA> avatarCustomizeLineups;
	private List<TRADE_SHOP_LINEUP_DATA> consumableItemLineups;
	/// <summary>
	/// Local copy of the character's items, totalled for the confirm dialog and updated after each
	/// purchase.
	/// </summary>
	private List<CharacterItemInfo> characterItemList;

	private Mode mode;

	/// <summary>
	/// SwitchMode and JumpLineup need the lists from LoadLineups, which runs only after both loads
	/// succeed; the header updates at once.
	/// </summary>
	void Start()
	{
		CharacterItemInfo.LoadItems(items =>
		{
			characterItemList = new List<CharacterItemInfo>(items);
			LoadTradeLogs(LoadLineups);
		});
		hud.UpdateHeader(WebAPIManager.GetInstance().UserInfo);
	}

	/// <summary>
	/// Button GameObject names must match these strings exactly, Avater Button included; any other
	/// name does nothing.
	/// </summary>
	private void OnModeSwitchClick(GameObject sender)
	{
		switch (sender.name)
		{
			case "Top Button":
				SwitchMode(Mode.Top);
				break;
			case "Equip Button":
				SwitchMode(Mode.Equipment);
				break;
			case "Combined Button":
				SwitchMode(Mode.Composition);
				break;
			case "Avater Button":
				SwitchMode(Mode.AvatarCustomize);
				break;
			case "Item Button":
				SwitchMode(Mode.ConsumableItem);
				break;
		}
	}

	private void SwitchMode(Mode switchMode)
	{
		mode = switchMode;
		switch (switchMode)
		{
			case Mode.Top:
				hud.SwitchMode(mode);
				break;
			case Mode.Equipment:
				{
					hud.SwitchMode(mode, equipmentLineups, tradeLogs);
				}
				break;
			case Mode.Composition:
				{
					hud.SwitchMode(mode, compositionLineups, tradeLogs);
				}
				break;
			case Mode.AvatarCustomize:
				{
					hud.SwitchMode(mode, avatarCustomizeLineups, tradeLogs);
				}
				break;
			case Mode.ConsumableItem:
				{
					hud.SwitchMode(mode, consumableItemLineups, tradeLogs);
				}
				break;
		}
	}

	/// <summary>
	/// Replaces tradeLogs with a new list from the response and only then runs afterAction; the
	/// StartTask callback reruns this method with the same afterAction.
	/// </summary>
	private void LoadTradeLogs(Action afterAction)
	{
		var manager = WebAPIManager.GetInstance();
		var webAPI = manager.WebAPI;
		var api = webAPI.Interface;
		var task = api.ListTradeShopLogAsync(manager.UserInfo.SelectedCharacterId).OnComplete(t =>
		{
			if (t.IsCompleted)
			{
				tradeLogs.Clear();
				tradeLogs = new List<int>(t.Result.TransactionLogs);
				afterAction();
			}
		});
		webAPI.StartTask(task, () => LoadTradeLogs(afterAction));
	}
	
	/// <summary>
	/// Drops rows whose item gender is neither 0 nor the character's, so a character of gender 1
	/// keeps 0 and 1 and loses 2. Rows with lineup_type outside 1 to 4 land in no list.
	/// </summary>
	private void LoadLineups()
	{
		var gender = WebAPIManager.GetInstance().CharacterInfo.Gender;
		var lineups = MasterDataManager.Instance.Get<TradeShopLineupTable>().All();
		// 性別共通でもキャラクターの性別とも異なるものは表示しない
		lineups.RemoveAll(data => {
			return data.ItemData.gender != 0 && data.ItemData.gender != gender;
		});

		equipmentLineups = lineups.FindAll(data => data.lineup_type == 1);
		compositionLineups = lineups.FindAll(data => data.lineup_type == 2);
		avatarCustomizeLineups = lineups.FindAll(data => data.lineup_type == 3);
		consumableItemLineups = lineups.FindAll(data => data.lineup_type == 4);

		// 交換番号で昇順にソート
		equipmentLineups.Sort(delegate (TRADE_SHOP_LINEUP_DATA a, TRADE_SHOP_LINEUP_DATA b) { return a.lineup_order - b.lineup_order; });
		compositionLineups.Sort(delegate (TRADE_SHOP_LINEUP_DATA a, TRADE_SHOP_LINEUP_DATA b) { return a.lineup_order - b.lineup_order; });
		avatarCustomizeLineups.Sort(delegate (TRADE_SHOP_LINEUP_DATA a, TRADE_SHOP_LINEUP_DATA b) { return a.lineup_order - b.lineup_order; });
		consumableItemLineups.Sort(delegate (TRADE_SHOP_LINEUP_DATA a, TRADE_SHOP_LINEUP_DATA b) { return a.lineup_order - b.lineup_order; });

		hud.ModeButtonEnable(Mode.Equipment, equipmentLineups.Count > 0);
		hud.ModeButtonEnable(Mode.Composition, compositionLineups.Count > 0);
		hud.ModeButtonEnable(Mode.AvatarCustomize, avatarCustomizeLineups.Count > 0);
		hud.ModeButtonEnable(Mode.ConsumableItem, consumableItemLineups.Count > 0);
	}

	public void RequestTradeItem(TradeShopItemCard card)
	{
		var userInfo = WebAPIManager.GetInstance().UserInfo;
		// Refuses with a dialog when either balance is short, e.g. Ep 50 against a price of 80,
		// even if rare EP is enough.
		if (userInfo.Ep < card.Data.ep || userInfo.RareEp < card.Data.rare_ep)
		{
			YesNoDialogPanel.Open(TextManager.GetString("TRADE_SHOP_NOT_ENOUGH_EP_TITLE"), TextManager.GetString("TRADE_SHOP_NOT_ENOUGH_EP_MESSAGE"), null);
			return;
		}

		var count = 0;

		// Types not listed leave count at 0. EQUIPMENT and CONSUMABLE sum Amount over every cached
		// item with the same master code, so stacks of 2 and 3 give 5.
		switch ((PRESENT_TYPE)card.Data.item_type)
		{
			// 消耗型と素材はすでに持っているCharacterItemの量を合算する
			case PRESENT_TYPE.EQUIPMENT:
			case PRESENT_TYPE.CONSUMABLE:
				characterItemList.ForEach(item =>
				{
					if (item.MasterItemCode == card.Data.master_item_code)
					{
						count += item.Amount;
					}
				});
				break;
			case PRESENT_TYPE.GOLD:
				count = WebAPIManager.GetInstance().UserInfo.Gold;
				break;
			case PRESENT_TYPE.CP:
				count = WebAPIManager.GetInstance().UserInfo.Cp;
				break;
			case PRESENT_TYPE.GACHA_POINT:
				count = WebAPIManager.GetInstance().UserInfo.GachaPoints;
				break;
			case PRESENT_TYPE.GACHA_TICKET:
				count = WebAPIManager.GetInstance().UserInfo.RaidGachaTickets;
				break;
			case PRESENT_TYPE.BOX_GACHA_TICKET:
				count = WebAPIManager.GetInstance().UserInfo.BoxGachaTickets;
				break;
			case PRESENT_TYPE.EP:
				count = WebAPIManager.GetInstance().UserInfo.Ep;
				break;
			case PRESENT_TYPE.RARE_EP:
				count = WebAPIManager.GetInstance().UserInfo.RareEp;
				break;
			case PRESENT_TYPE.NIGHTMARE_KEY:
				count = WebAPIManager.GetInstance().UserInfo.NightmareKey;
				break;
		}

		// The purchase runs only from the HUD confirm callback; its rerun callback calls
		// RequestTradeItem again, which rechecks balances and asks for confirmation again.
		hud.ShowConfirmDialog(card.Data, count, () =>
		{
			var manager = WebAPIManager.GetInstance();
			var webAPI = manager.WebAPI;
			var api = webAPI.Interface;
			var task = api.BuyTradeShopAsync(manager.UserInfo.SelectedCharacterId, card.Data.code)
				.OnComplete(t =>
				{
					if (t.IsCompleted)
					{
						// Server user info replaces the local copy, so the header and later
						// balance checks use post-trade values.
						WebAPIManager.GetInstance().UserInfo = t.Result.UserInfo;
						hud.UpdateHeader(WebAPIManager.GetInstance().UserInfo);
						sceneBaseUI.Header.Refresh();

						// A cached consumable with the same code is removed so the returned entry
						// replaces it; other kinds are appended.
						if (t.Result.CharacterItems != null)
						{
							// 消費アイテムならばローカルにキャッシュがあるアイテムを置き換える
							if (t.Result.CharacterItems.IsConsumable() &&
							    characterItemList.Exists(item => item.MasterItemCode == t.Result.CharacterItems.MasterItemCode))
							{
								characterItemList.RemoveAll(item => item.MasterItemCode == t.Result.CharacterItems.MasterItemCode);
							}
							characterItemList.Add(t.Result.CharacterItems);
						}

						YesNoDialogPanel.Open(TextManager.GetString("TRADE_SHOP_RESULT_TITLE"), TextManager.Format("TRADE_SHOP_RESULT_MESSAGE", card.Data.name), null);
						tradeLogs.Add(card.Data.code);
						// e.g. two earlier trades of code 12 plus this one give 3, which the card
						// shows.
						var count = tradeLogs.FindAll(code => { return card.Data.code == code; }).Count;
						card.SetLineupData(card.Data, count);
					}

				});
			webAPI.StartTask(task, () => RequestTradeItem(card));
		});
	}

	// 指定したリストを選択した状態にして表示する
	public void JumpLineup(int lineupCode)
	{
		// Searches equipment, composition, avatar and consumable lists in that order and opens the
		// first holding lineupCode with that entry selected; a code in none changes nothing, and
		// mode is not updated.
		var index = 0;
		if ((index = equipmentLineups.FindIndex(lineup => lineup.code == lineupCode)) >= 0)
		{
			hud.SwitchMode(Mode.Equipment, equipmentLineups, tradeLogs, equipmentLineups[index]);
		}
		else if ((index = compositionLineups.FindIndex(lineup => lineup.code == lineupCode)) >= 0)
		{
			hud.SwitchMode(Mode.Composition, compositionLineups, tradeLogs, compositionLineups[index]);
		}
		else if ((index = avatarCustomizeLineups.FindIndex(lineup => lineup.code == lineupCode)) >= 0)
		{
			hud.SwitchMode(Mode.AvatarCustomize, avatarCustomizeLineups, tradeLogs, avatarCustomizeLineups[index]);
		}
		else if ((index = consumableItemLineups.FindIndex(lineup => lineup.code == lineupCode)) >= 0)
		{
			hud.SwitchMode(Mode.ConsumableItem, consumableItemLineups, tradeLogs, consumableItemLineups[index]);
		}
	}
}
