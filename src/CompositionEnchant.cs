using System;
using System.Collections;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The enchant view: choose the base, then the material, see what the enchant may give and its
/// gold, confirm, and watch the enchant animation reveal the parameter the base got.
/// </summary>
public class CompositionEnchant : MonoBehaviour
{
	public event Action<string> onShowInfoMessage;
	public event Action onHideInfoMessage;
	public event Action<bool> onShowCharacter;
	public event Action<bool> onHideCharacter;
	public event Action onShowSharedUI;
	public event Action onHideSharedUI;
	public event Action onFinishConsumeCost;

	[SerializeField] EnchantSelectItemRoot selectItemRoot;
	[SerializeField] EnchantCombinedConfirmationRoot confirmationRoot;
	[SerializeField] EnchantParameterPanel parameterPanel;
	[SerializeField] EnchantAnimation enchantAnimation;

	EnchantCompositonModel model;
	bool materialSelecting;

	public void SetUp(EnchantCompositonModel model)
	{
		this.model = model;
		enchantAnimation.onEffectPlayFinish += OnEffectPlayFinish;
		enchantAnimation.gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
		selectItemRoot.Show();
		StartCoroutine(ShowBaseItems());
	}

	/// <summary>A frame later, after the parts' Start, which clears them when the view is new.</summary>
	IEnumerator ShowBaseItems()
	{
		yield return null;
		ToBaseSelecting();
	}

	public void Hide()
	{
		selectItemRoot.Hide();
		gameObject.SetActive(false);
		if (onHideInfoMessage != null) onHideInfoMessage();
	}

	/// <summary>Back from the material to the base; from the base, to the top.</summary>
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
		model.SetBaseItem(null);
		confirmationRoot.ClearAll();
		confirmationRoot.SetCombinedButtonVisible(false);
		parameterPanel.SetState(EnchantParameterPanel.ePARAMETERSTATE.None);
		selectItemRoot.SetState(EnchantSelectItemRoot.eSELECTITEMSTATE.Base);
		selectItemRoot.SetItemData(model.GetBaseItems());
		if (onShowInfoMessage != null) onShowInfoMessage(TextManager.GetString("ENCHANT_INFO_SELECT_BASE"));
	}

	/// <summary>A card chooses the base, then chooses the material or takes it back.</summary>
	public void OnClickSelectableItemCard(CharacterItemInfo item)
	{
		if (!materialSelecting)
		{
			materialSelecting = true;
			model.SetBaseItem(item);
			confirmationRoot.SetBaseItem(model.BaseItem);
			ShowParameters();
			selectItemRoot.SetState(EnchantSelectItemRoot.eSELECTITEMSTATE.Material);
			selectItemRoot.SetItemData(model.GetMaterialItems(), model.BaseItem);
			if (onShowInfoMessage != null) onShowInfoMessage(TextManager.GetString("ENCHANT_INFO_SELECT_MATERIAL"));
			return;
		}
		bool chosen = model.MaterialItem != null && model.MaterialItem.characterItem.Id == item.Id;
		model.SetMaterialItem(chosen ? null : item);
		selectItemRoot.UpdateItemData(model.MaterialItem);
		confirmationRoot.SetMaterialItem(model.MaterialItem);
		confirmationRoot.SetCombinedButtonVisible(model.MaterialItem != null);
	}

	/// <summary>The base's enchant if it has one, the ranges an enchant of its rarity gives, and the gold.</summary>
	void ShowParameters()
	{
		var baseItem = model.BaseItem.characterItem;
		if (baseItem.Enchanted())
		{
			parameterPanel.SetState(EnchantParameterPanel.ePARAMETERSTATE.ParamExist);
			parameterPanel.SetExistParamPanelValues(baseItem);
		}
		else
		{
			parameterPanel.SetState(EnchantParameterPanel.ePARAMETERSTATE.ParamDescription);
		}
		var rule = model.Rule;
		parameterPanel.SetSkillPowerRange(rule.skill_enchant_min, rule.skill_enchant_max);
		parameterPanel.SetPowerRange(rule.enchant_min, rule.enchant_max);
		parameterPanel.SetControlRange(rule.enchant_min, rule.enchant_max);
		parameterPanel.SetSpinRange(rule.enchant_min, rule.enchant_max);
		parameterPanel.SetStabilityRange(rule.enchant_min, rule.enchant_max);
		parameterPanel.SetGold(rule.enchant_gold);
	}

	/// <summary>Short gold is refused; else the enchant runs once confirmed.</summary>
	void OnClickCombinedButton()
	{
		int gold = model.Rule.enchant_gold;
		if (WebAPIManager.GetInstance().UserInfo.Gold < gold)
		{
			YesNoDialogPanel.Open(string.Empty, TextManager.GetString("COMPOSITION_NOT_ENOUGH_GOLD"), null, null, YesNoDialogPanel.DIALOG_TYPE.YES_ONLY);
			return;
		}
		YesNoDialogPanel.Open(string.Empty, string.Format(TextManager.GetString("ENCHANT_CONFIRM_MESSAGE"), gold), () => model.ExecuteEnchant(OnCompleteEnchant));
	}

	/// <summary>The header shows the gold left; the animation plays over the hidden shared UI.</summary>
	void OnCompleteEnchant(EnchantCompositonResultInfo result)
	{
		PlayerPrefsManager.SetInt<PlayerPrefsManager.UserKey>(PlayerPrefsManager.UserKey.EnchantCompositionCount,
			PlayerPrefsManager.GetInt<PlayerPrefsManager.UserKey>(PlayerPrefsManager.UserKey.EnchantCompositionCount) + 1);
		if (onFinishConsumeCost != null) onFinishConsumeCost();
		if (onHideSharedUI != null) onHideSharedUI();
		if (onHideCharacter != null) onHideCharacter(false);
		if (onHideInfoMessage != null) onHideInfoMessage();
		enchantAnimation.gameObject.SetActive(true);
		enchantAnimation.SetParam(result);
		enchantAnimation.GetComponentInChildren<Animation>().Play();
	}

	/// <summary>Back to the base with the items as the enchant left them.</summary>
	void OnEffectPlayFinish()
	{
		enchantAnimation.gameObject.SetActive(false);
		if (onShowSharedUI != null) onShowSharedUI();
		if (onShowCharacter != null) onShowCharacter(false);
		CharacterItemInfo.LoadItems(items => {
			transform.root.SendMessage("SetCharacterItemInfo", items);
			ToBaseSelecting();
		});
	}
}
