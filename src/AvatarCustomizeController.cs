using System;
using System.Collections.Generic;
using Eagle;
using Eagle.UI;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The avatar customize scene, on its root: the lineups of one attach point as cards, the chosen
/// one tried on the avatar, bought with CP after the purchase dialog, and worn.
/// </summary>
public class AvatarCustomizeController : UIBehaviour
{
	[SerializeField] UICamera uiCamera;
	[SerializeField] GameObject itemCardPrefab;
	[SerializeField] UIGrid itemGrid;
	[SerializeField] AvatarCustomizeSelectItemInfo selectItemInfo;
	[SerializeField] AvatarCustomizePurchaseDialog purchaseDialog;
	[SerializeField] AvatarModel avatarModel;

	GameObject header;
	ATTACH_POINT attachPoint = ATTACH_POINT.HAIR;
	List<AvatarCustomizeItemCard> cards = new List<AvatarCustomizeItemCard>();
	AvatarCustomizeItemCard selectedCard;

	/// <summary>A default part costs nothing: every avatar wears it while its slot is empty.</summary>
	public static bool IsDefaultEquipment(ITEM_LINEUP_DATA lineup)
	{
		return lineup.cp == 0;
	}

	void Start()
	{
		header = LoadChildUI(uiCamera.transform, "UIs/HeaderUI/Header UI");
		purchaseDialog.gameObject.SetActive(false);
		purchaseDialog.yesAction = Buy;
		var webAPI = WebAPIManager.GetInstance();
		avatarModel.Gender = (GENDER)webAPI.CharacterInfo.Gender;
		avatarModel.GenerateAvatar(webAPI.CharacterEquipmentInfo);
		ShowLineups();
	}

	static bool IsLocked(ITEM_LINEUP_DATA lineup)
	{
		return WebAPIManager.GetInstance().CharacterInfo.Level < lineup.unlock_level;
	}

	/// <summary>Sent by an attach point's tab, named after it.</summary>
	void OnClickAttachPointButton(GameObject button)
	{
		attachPoint = (ATTACH_POINT)Enum.Parse(typeof(ATTACH_POINT), button.name);
		ShowLineups();
	}

	/// <summary>The lineups of the attach point for the character's gender, with the items owned.</summary>
	void ShowLineups()
	{
		var webAPI = WebAPIManager.GetInstance();
		webAPI.WebAPI.StartTask(
			webAPI.WebAPI.Interface.ListAvatarCustomizeByAttachPointAsync(webAPI.CharacterInfo.Id, (int)attachPoint).OnComplete(t => {
				if (!t.IsCompleted) return;
				cards.ForEach(card => Destroy(card.gameObject));
				cards.Clear();
				selectedCard = null;
				selectItemInfo.HideAll();
				var lineups = MasterDataManager.Instance.Get<ItemLineupTable>().All().FindAll(lineup =>
					lineup.ItemData.IsAttachPoint(attachPoint) && (lineup.ItemData.gender == 0 || lineup.ItemData.gender == webAPI.CharacterInfo.Gender));
				foreach (var lineup in lineups)
				{
					var card = LoadChildUIFromPrefab(itemGrid.transform, itemCardPrefab).GetComponent<AvatarCustomizeItemCard>();
					card.UpdateCardInfo(lineup, t.Result.CharacterItems.Find(item => item.MasterItemCode == lineup.master_item_code), IsLocked(lineup));
					card.onClick = OnClickCard;
					cards.Add(card);
				}
				itemGrid.Reposition();
				SceneSelector.CloseNowLoading();
			}),
			ShowLineups,
			true);
	}

	/// <summary>Shows the card's item and tries it on the avatar.</summary>
	void OnClickCard(AvatarCustomizeItemCard card)
	{
		if (selectedCard != null) selectedCard.Fitting(false);
		selectedCard = card;
		card.Fitting(true);
		selectItemInfo.UpdateItemInfo(card, IsLocked(card.ItemLineupData));
		var fitting = WebAPIManager.GetInstance().CharacterEquipmentInfo.Clone();
		fitting.GetSlot(attachPoint).MainCharacterItem = card.ItemInfo ?? new CharacterItemInfo { MasterItemCode = card.ItemLineupData.master_item_code, Level = 1 };
		avatarModel.GenerateAvatar(fitting);
	}

	/// <summary>Opens the purchase dialog, or tells that the CP held is short.</summary>
	void OnClickBuyButton()
	{
		if (selectedCard == null || selectedCard.IsHaving || IsLocked(selectedCard.ItemLineupData)) return;
		if (WebAPIManager.GetInstance().UserInfo.Cp < selectedCard.ItemLineupData.cp)
		{
			YesNoDialogPanel.CreateDialog(uiCamera.transform, TextManager.GetString("NOT_ENOUGH_CP_NO_SHOP_MESSAGE"), TextManager.GetString("NOT_ENOUGH_CP_TITLE"), YesNoDialogPanel.DIALOG_TYPE.YES_ONLY);
			return;
		}
		purchaseDialog.Show(selectedCard.ItemLineupData);
	}

	void Buy(ITEM_LINEUP_DATA lineup)
	{
		var webAPI = WebAPIManager.GetInstance();
		webAPI.WebAPI.StartTask(
			webAPI.WebAPI.Interface.BuyShopItemAsync(webAPI.CharacterInfo.Id, lineup.code).OnComplete(t => {
				if (!t.IsCompleted) return;
				webAPI.UserInfo = t.Result.UserInfo;
				header.SendMessage("OnUpdateCP");
				Equip(t.Result.CharacterItems[0].Id);
			}),
			null);
	}

	/// <summary>Wears the chosen owned item.</summary>
	void OnClickEquipButton()
	{
		if (selectedCard != null && selectedCard.IsHaving) Equip(selectedCard.ItemInfo.Id);
	}

	void Equip(int characterItemId)
	{
		var webAPI = WebAPIManager.GetInstance();
		webAPI.WebAPI.StartTask(
			webAPI.WebAPI.Interface.ChangeAvatarCustomizeAsync(webAPI.CharacterInfo.Id, (int)attachPoint, characterItemId).OnComplete(t => {
				if (!t.IsCompleted) return;
				webAPI.CharacterEquipmentInfo = t.Result.CharacterEquipmentInfo;
				avatarModel.GenerateAvatar(webAPI.CharacterEquipmentInfo);
				ShowLineups();
			}),
			() => Equip(characterItemId),
			true);
	}

	void OnPressReturnButton()
	{
		SceneSelector.LoadMainMenu();
	}
}
