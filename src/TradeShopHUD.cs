using System;
using System.Collections.Generic;
using Eagle;
using Eagle.UI;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The trade shop's screen: the EP held, the top page, the tab buttons and a tab's lineups with
/// how often each was traded. It sits on the scene root with TradeShopController, which drives it.
/// </summary>
public class TradeShopHUD : UIBehaviour
{
	[SerializeField] UILabel epLabel;
	[SerializeField] UILabel rareEpLabel;
	[SerializeField] GameObject topPage;
	[SerializeField] UIGrid lineupGrid;
	[SerializeField] GameObject cardPrefab;
	[SerializeField] UIImageButton equipButton;
	[SerializeField] UIImageButton combinedButton;
	[SerializeField] UIImageButton avaterButton;
	[SerializeField] UIImageButton itemButton;

	void Start()
	{
		SceneSelector.CloseNowLoading();
	}

	public void UpdateHeader(UserInfo userInfo)
	{
		epLabel.text = userInfo.Ep.ToString();
		rareEpLabel.text = userInfo.RareEp.ToString();
	}

	public void ModeButtonEnable(TradeShopController.Mode mode, bool enable)
	{
		switch (mode)
		{
		case TradeShopController.Mode.Equipment:
			equipButton.isEnabled = enable;
			break;
		case TradeShopController.Mode.Composition:
			combinedButton.isEnabled = enable;
			break;
		case TradeShopController.Mode.AvatarCustomize:
			avaterButton.isEnabled = enable;
			break;
		case TradeShopController.Mode.ConsumableItem:
			itemButton.isEnabled = enable;
			break;
		}
	}

	/// <summary>The top page, or a tab's lineups; the selected one is brought into view.</summary>
	public void SwitchMode(TradeShopController.Mode mode, List<TRADE_SHOP_LINEUP_DATA> lineups = null, List<int> tradeLogs = null, TRADE_SHOP_LINEUP_DATA selected = null)
	{
		topPage.SetActive(mode == TradeShopController.Mode.Top);
		lineupGrid.gameObject.SetActive(mode != TradeShopController.Mode.Top);
		foreach (Transform card in lineupGrid.transform)
		{
			NGUITools.Destroy(card.gameObject);
		}
		lineupGrid.transform.localPosition = Vector3.zero;
		if (lineups == null)
		{
			return;
		}
		Transform selectedCard = null;
		foreach (var lineup in lineups)
		{
			GameObject card = NGUITools.AddChild(lineupGrid.gameObject, cardPrefab);
			card.name = lineup.code.ToString();
			card.GetComponent<TradeShopItemCard>().SetLineupData(lineup, tradeLogs.FindAll(code => code == lineup.code).Count);
			if (lineup == selected)
			{
				selectedCard = card.transform;
			}
		}
		lineupGrid.Reposition();
		if (selectedCard != null)
		{
			SpringPanel.Begin(lineupGrid.gameObject, -selectedCard.localPosition, 8f);
		}
	}

	public void ShowConfirmDialog(TRADE_SHOP_LINEUP_DATA data, int count, Action onYes)
	{
		YesNoDialogPanel.Open(TextManager.GetString("TRADE_SHOP_CONFIRM_TITLE"), TextManager.Format("TRADE_SHOP_CONFIRM_MESSAGE", data.name, data.ep, data.rare_ep, count), onYes);
	}

	/// <summary>Sent to the scene root by the header's return button and the back key.</summary>
	void OnPressReturnButton()
	{
		SceneSelector.LoadMainMenu();
	}

	/// <summary>Sent up by a jump button on the page (JumpScene): the controller opens the lineup.</summary>
	void RequestJumpLineup(int lineupCode)
	{
		SendMessageUpwards("JumpLineup", lineupCode);
	}
}
