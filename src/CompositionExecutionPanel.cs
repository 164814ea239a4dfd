/*
 * Shows the cost and expected gains of the current composition selection, and lets the user start
 * it through a confirmation dialog. Awake caches the child widgets by path and hooks the button
 * click. Initialize then subscribes to the model's clear, add and remove events, and each of these
 * calls UpdateInfo to re-read the cost, experience gain, max-level-up count and skill-up count
 * from the model. Initialize must run after Awake, because UpdateInfo writes to the cached
 * widgets. A click is ignored while the model reports no selected item; otherwise confirming the
 * dialog calls model.ExecuteComposition.
 */
using UnityEngine;

public class CompositionExecutionPanel : CompositionUIBehaviour {
	private static readonly string buttonEnableSprite  = "Button combined_a";
	private static readonly string buttonDisableSprite = "Button combined_c";
	private static readonly string executionDialogTitle = "合成";
	private static readonly string executionDialogMessage = "合成を実行しますか？";
	
	private UIImageButton executionButton;
	private UILabel executionCostLabel;
	private UISprite expIcon;
	private UILabel expLabel;
	private UISprite maxLvUpIcon;
	private UILabel maxLvUpLabel;
	private UISprite skillUpIcon;
	private UILabel skillUpLabel;
	
	private void Awake() {
		executionButton = transform.FindChild("Image Button").GetComponent<UIImageButton>();
		executionCostLabel = transform.FindChild("Image Button/Label").GetComponent<UILabel>();
		expIcon = transform.FindChild("1.Exp/Icon addExp").GetComponent<UISprite>();
		expLabel = transform.FindChild("1.Exp/addExp Label").GetComponent<UILabel>();
		maxLvUpIcon = transform.FindChild("2.maxLv/Icon MaxLvUp").GetComponent<UISprite>();
		maxLvUpLabel = transform.FindChild("2.maxLv/Label").GetComponent<UILabel>();
		skillUpIcon = transform.FindChild("3.skillLv/Icon SkillLvUp").GetComponent<UISprite>();
		skillUpLabel = transform.FindChild("3.skillLv/Label").GetComponent<UILabel>();
		
		executionButton.GetComponent<UIEventListener>().onClick += OnClickExecutionButton;
	}

	/// <summary>
	/// The selection is checked again here rather than relying only on the button's disabled state.
	/// The no action is null, so declining makes no model call.
	/// </summary>
	private void OnClickExecutionButton(GameObject obj) {
		if (!model.IsCompositionItemSelected()) {
			return;
		}
		OpenYesNoDialog(executionDialogTitle, executionDialogMessage, () => model.ExecuteComposition(), null);
	}

	public override void Initialize (CompositionModel model) {
		base.Initialize(model);
		model.onClearAllItems += OnClearAllItems;
		model.onAddMaterialItem += OnAddMaterialItem;
		model.onRemoveMaterialItem += OnRemoveMaterialItem;
		UpdateInfo();
	}
	
	public void OnClearAllItems() {
		UpdateInfo();
	}
	public void OnAddMaterialItem(CompositionItem item) {
		UpdateInfo();
	}
	
	public void OnRemoveMaterialItem(CompositionItem item) {
		UpdateInfo();
	}

	private void UpdateInfo() {
		SetExecutionCost(model.GetExecutionCost());
		SetAddExpInfo(model.GetExpGain());
		SetMaxLvUpInfo(model.GetMaxLvUpCount());
		SetSkillUpInfo(model.GetSkillUpCount());
		SetExecutionButtonEnable(model.IsCompositionItemSelected());
	}

	/// <summary>
	/// The component's enabled flag and the target sprite are switched together: true shows
	/// buttonEnableSprite and false shows buttonDisableSprite.
	/// </summary>
	private void SetExecutionButtonEnable(bool enable) {
		executionButton.enabled = enable;
		executionButton.target.spriteName = enable ? buttonEnableSprite : buttonDisableSprite;
	}

	private void SetExecutionCost(int cost) {
		executionCostLabel.text = cost.ToString();
	}

	/// <summary>
	/// Zero or a negative gain hides the icon and empties the label; a gain of 120 shows "+120".
	/// </summary>
	private void SetAddExpInfo(int exp) {
		expIcon.enabled = (exp > 0);
		expLabel.text = (exp > 0) ? "+" + exp : string.Empty;
	}
	
	/// <summary>
	/// This uses the same rule as the experience row with an "x" prefix: a count of 3 shows "x3",
	/// and 0 hides the icon and empties the label.
	/// </summary>
	private void SetMaxLvUpInfo(int count) {
		maxLvUpIcon.enabled = (count > 0);
		maxLvUpLabel.text = (count > 0) ? "x" + count : string.Empty;
	}
	
	/// <summary>
	/// This follows the max-level rule: a count of 2 shows "x2", and a count of 0 or less hides the
	/// row's icon and text.
	/// </summary>
	private void SetSkillUpInfo(int count) {
		skillUpIcon.enabled = (count > 0);
		skillUpLabel.text = (count > 0) ? "x" + count : string.Empty;
	}
	
}
