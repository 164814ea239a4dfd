using System;
using System.Collections.Generic;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The normal composition view: the equipment as cards, first to choose the base and then up to ten
/// materials, the base and materials chosen, what the composition costs and gives, and its result.
/// The items come from the server and go to the scene's HUD (SetCharacterItemInfo), which hands them
/// to the model.
/// </summary>
public class CompositionNormal : MonoBehaviour
{
	public event Action<string> onShowInfoMessage;
	public event Action onHideInfoMessage;
	public event Action<bool> onShowCharacter;
	public event Action<bool> onHideCharacter;
	/// <summary>Raised when the result of a base that reached its level cap and can be enchanted is closed.</summary>
	public event Action onCloseDialog;

	const int cardsPerPage = 9;

	[SerializeField] Composition2BasePanel basePanel;
	[SerializeField] Composition2ElementsPanel elementsPanel;
	[SerializeField] Composition2ItemCardTable itemCardTable;
	[SerializeField] Composition2ItemListBgPanel itemListBgPanel;
	[SerializeField] UIDraggablePanel itemListDraggablePanel;
	[SerializeField] int pageWidth = 540;
	[SerializeField] GameObject executionRoot;
	[SerializeField] UILabel costLabel;
	[SerializeField] UILabel expLabel;
	[SerializeField] UILabel levelLabel;
	[SerializeField] UILabel skillUpLabel;

	CompositionModel model;
	HeaderUI header;
	bool materialSelecting;
	List<CharacterItemInfo> displayItems = new List<CharacterItemInfo>();

	public void Setup(CompositionModel model, GameObject header, GameObject chat)
	{
		this.model = model;
		this.header = header.GetComponent<HeaderUI>();
		model.onUpdateCompositionItems += ToBaseSelecting;
		model.onCompleteComposition += OnCompleteComposition;
		model.onFailedComposition += message => YesNoDialogPanel.Open(string.Empty, message, null, null, YesNoDialogPanel.DIALOG_TYPE.YES_ONLY);
		LoadItems();
	}

	void LoadItems()
	{
		CharacterItemInfo.LoadItems(items => {
			transform.root.SendMessage("SetCharacterItemInfo", items);
			// The scene's first load ends here.
			SceneSelector.CloseNowLoading();
		});
	}

	public void Show()
	{
		gameObject.SetActive(true);
		ToBaseSelecting();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
		if (onHideInfoMessage != null) onHideInfoMessage();
	}

	/// <summary>Back from the materials to the base; from the base, to the top.</summary>
	public void OnPressReturnButton(Action onReturnTop)
	{
		if (materialSelecting)
		{
			ToBaseSelecting();
		}
		else
		{
			onReturnTop();
		}
	}

	void ToBaseSelecting()
	{
		materialSelecting = false;
		model.ClearAllItems();
		itemListBgPanel.SetBgModeBase();
		Refresh();
		if (onShowInfoMessage != null) onShowInfoMessage(TextManager.GetString("COMPOSITION_INFO_SELECT_BASE_AFTER_MATERIAL"));
	}

	public void ToMaterialSelecting()
	{
		materialSelecting = true;
		itemListBgPanel.SetBgModeMaterial();
		Refresh();
		if (onShowInfoMessage != null) onShowInfoMessage(TextManager.GetString("COMPOSITION_INFO_SELECT_MATERIAL"));
	}

	/// <summary>A card chooses the base, then adds a material or takes back one chosen.</summary>
	public void OnClickSelectableItemCard(CharacterItemInfo item)
	{
		if (!materialSelecting)
		{
			model.AddCompositionItem(item.Id);
			ToMaterialSelecting();
			return;
		}
		int index = model.IndexOfMaterialItem(item.Id);
		if (index >= 0)
		{
			model.RemoveMaterialItemAt(index);
		}
		else
		{
			model.AddCompositionItem(item.Id);
		}
		Refresh();
	}

	/// <summary>Scrolls the list to the page of the material's card.</summary>
	public void MoveLastMaterialItemPosition(int characterItemId)
	{
		int page = displayItems.FindIndex(item => item.Id == characterItemId) / cardsPerPage;
		itemListDraggablePanel.ResetPosition();
		SpringPanel.Begin(itemListDraggablePanel.gameObject, itemListDraggablePanel.transform.localPosition - new Vector3(pageWidth * page, 0f, 0f), 13f);
	}

	/// <summary>Shows the base, the materials, what the composition gives and the cards to choose from.</summary>
	void Refresh()
	{
		var baseItem = model.BaseItem;
		int skillCode = baseItem == null ? -1 : baseItem.itemMaster.skillCode;
		int attachPoint = baseItem == null ? -1 : baseItem.itemMaster.attachPoint;
		basePanel.SetBaseItem(baseItem);
		elementsPanel.SetElementItems(model.GetMaterialItems(), skillCode, attachPoint);

		executionRoot.SetActive(model.IsCompositionItemSelected());
		var result = model.GetCompositionResultInfo();
		if (result != null)
		{
			costLabel.text = result.executionCost.ToString();
			expLabel.text = "+" + model.GetExpGain();
			levelLabel.text = string.Format("Lv{0} → Lv{1}", result.beforeLevel, result.afterLevel);
			skillUpLabel.text = "x" + model.GetSkillUpCount();
		}

		int gold = WebAPIManager.GetInstance().UserInfo.Gold;
		displayItems = CharacterItemInfo.Sort(model.ItemList.ConvertAll(item => item.characterItem), CharacterItemInfo.SortType.LevelHigh);
		if (baseItem != null) displayItems.Remove(baseItem.characterItem);
		itemCardTable.RemoveAllItemCardRoot();
		foreach (var item in displayItems)
		{
			// A card is short of gold when one more material would cost more than the player has.
			bool costOver = materialSelecting
				? gold < CompositionModel.GetExecutionCost(baseItem.itemMaster.rarity, model.GetMaterialItemCount() + 1)
				: gold < CompositionModel.GetExecutionCost(item.GetItemData().rarity, 1);
			int index = model.IndexOfMaterialItem(item.Id);
			itemCardTable.AddItemCard(item, index < 0 ? -1 : index + 1, skillCode, attachPoint, !materialSelecting, costOver);
		}
		itemListBgPanel.SetPageLabel(1, itemCardTable.CountOfActiveItemCardRoot());
	}

	void OnClickExecuteButton()
	{
		YesNoDialogPanel.Open(string.Empty, string.Format(TextManager.GetString("COMPOSITION_CONFIRM_MESSAGE"), model.GetExecutionCost()), model.ExecuteComposition);
	}

	void OnCompleteComposition(CompositionResultInfo result)
	{
		PlayerPrefsManager.SetInt<PlayerPrefsManager.UserKey>(PlayerPrefsManager.UserKey.NormalCompositionCount,
			PlayerPrefsManager.GetInt<PlayerPrefsManager.UserKey>(PlayerPrefsManager.UserKey.NormalCompositionCount) + 1);
		header.Refresh();
		if (onHideCharacter != null) onHideCharacter(true);
		string message = string.Format(TextManager.GetString("COMPOSITION_RESULT_MESSAGE"),
			result.beforeLevel, result.afterLevel, result.levelUpParams[0], result.resultItem.GetMainParam());
		YesNoDialogPanel.Open(TextManager.GetString("COMPOSITION_RESULT_TITLE"), message, () => OnCloseResultDialog(result.resultItem), null, YesNoDialogPanel.DIALOG_TYPE.YES_ONLY);
		LoadItems();
	}

	void OnCloseResultDialog(CharacterItemInfo item)
	{
		if (onShowCharacter != null) onShowCharacter(true);
		if (item.IsMaxLevel() && item.IsEnchantableRarity() && item.IsEnchantableAttachPoint() && onCloseDialog != null)
		{
			onCloseDialog();
		}
	}
}
