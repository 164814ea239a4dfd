/*
 * Static checks and dialogs used by execute buttons: whether the player can pay for a draw type,
 * whether a box gacha still holds enough items, and what to show when CP runs short.
 */
using System;
using UnityEngine;

using Solleren.Eagle;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using Eagle;

public class GachaExecute {
	// true:ガチャポイントが足りている/false:足りていない
	public static bool EnoughMoney(GACHA_DRAW_TYPE_DATA data) {
		var webAPIManager = WebAPIManager.GetInstance();

		// Each cost type is compared against its own balance on UserInfo; an unrecognised type
		// logs a message and counts as unaffordable.
		switch (data.cost_type) {
			case GACHA_COST_TYPE.FREE:
				return webAPIManager.UserInfo.GachaPoints >= data.cost_value;
			case GACHA_COST_TYPE.CP:
				return webAPIManager.UserInfo.Cp >= data.cost_value;
			case GACHA_COST_TYPE.TICKET:
				return webAPIManager.UserInfo.RaidGachaTickets >= data.cost_value;
			case GACHA_COST_TYPE.BOX_TICKET:
				return webAPIManager.UserInfo.BoxGachaTickets >= data.cost_value;
		}
		Debug.Log("Unknown Cost Type!");

		return false;
	}

	// true:BOXガチャが引ける/false:引けない
	public static bool EnoughBoxGachaItem(GACHA_DATA gacha, GACHA_DRAW_TYPE_DATA data, int boxContentsItemNum) {
		if (gacha.gacha_type != 2) {
			// BOXガチャ以外は常にtrue
			return true;
		}
		
		// A draw must fit in what is left: a draw_count of 10 with 7 items remaining fails, while
		// 7 with 7 passes.
		if (data.draw_count <= boxContentsItemNum) {
			return true;
		}
		return false;
	}

	public static void OpenNotEnoughMoneyDialog() {
		// Without the CpShop feature the player gets only a single-button notice; otherwise
		// accepting the dialog opens the CP shop.
		if (EnabledFeatures.Instance.IsFeatureEnabled("CpShop") == false) {
			OpenNotEnoughMoneyNoShopDialog();
			return;
		}

		var dialog = YesNoDialogPanel.Open(
				TextManager.GetString("NOT_ENOUGH_CP_TITLE"),
				TextManager.GetString("NOT_ENOUGH_CP_MESSAGE"),
				() => {
					SceneSelector.LoadItemShop(ShopHUD.Mode.CPShop);
				});
		dialog.RightButtonText = TextManager.GetString("NOT_ENOUGH_CP_YES_BUTTON");
		dialog.LeftButtonText = TextManager.GetString("NOT_ENOUGH_CP_NO_BUTTON");
	}

	private static void OpenNotEnoughMoneyNoShopDialog() {
		var dialog = YesNoDialogPanel.Open(
			TextManager.GetString("NOT_ENOUGH_CP_TITLE"),
			TextManager.GetString("NOT_ENOUGH_CP_NO_SHOP_MESSAGE")
		);
		dialog.Type = YesNoDialogPanel.DIALOG_TYPE.YES_ONLY;
	}
}
