/*
 * Popup that shows a finished composition. On top of the base's level and experience rows, it
 * fills the main parameter before and after, the gold before and after, and adds an ItemCard for
 * the result item. ResultPanelRoot gives the base lookups the "Dialog/Result Panel/" prefix, and
 * the OK button destroys the whole dialog object.
 */
using UnityEngine;

public class CompositionResultDialog : CompositionResultPanelBase {
	
	private UISprite paramIcon;
	private UILabel paramBeforeLabel;
	private UILabel paramAfterLabel;
	private UILabel goldBeforeLabel;
	private UILabel goldAfterLabel;
	
	[SerializeField]
	private GameObject itemInfoPrefab;
	private Transform itemInfoRoot;

	protected override string ResultPanelRoot {
		get { return "Dialog/Result Panel/"; }
	}

	protected override void Awake() {
		// base.Awake reads ResultPanelRoot through the virtual property, so the base widgets are
		// also found under this prefix.
		base.Awake();
		this.paramIcon = transform.FindChild(ResultPanelRoot + "3.Param/Icon Param").GetComponent<UISprite>();
		this.paramBeforeLabel = transform.FindChild(ResultPanelRoot + "3.Param/Param Label").GetComponent<UILabel>();
		this.paramAfterLabel = transform.FindChild(ResultPanelRoot + "3.Param/Param Label_after").GetComponent<UILabel>();
		this.goldBeforeLabel = transform.FindChild(ResultPanelRoot + "4.Gold/Gold Label").GetComponent<UILabel>();
		this.goldAfterLabel = transform.FindChild(ResultPanelRoot + "4.Gold/Gold Label_after").GetComponent<UILabel>();
		this.itemInfoRoot = transform.FindChild("Dialog/Item Info Root");
		// Plain assignment replaces any onClick handlers already on the button.
		transform.FindChild("Dialog/Button Root/Button").GetComponent<UIEventListener>().onClick = OnOkButton;
	}
	
	private void OnOkButton(GameObject obj) {
		NGUITools.Destroy(this.gameObject);
	}

	public override void SetResultInfo (CompositionResultInfo result) {
		base.SetResultInfo(result);
		this.paramIcon.spriteName = result.resultItem.GetMainParamIconName();
		// The before value is the first entry of levelUpParams, and the after value comes from the
		// result item, so levelUpParams needs at least one entry.
		this.paramBeforeLabel.text = result.levelUpParams[0].ToString();
		this.paramAfterLabel.text = result.resultItem.GetMainParam() + string.Empty;
		this.goldBeforeLabel.text = result.beforeGold.ToString();
		// The gold after composition is computed here: a beforeGold of 5000 and an executionCost
		// of 1200 show 3800.
		this.goldAfterLabel.text = (result.beforeGold - result.executionCost) + string.Empty;
		
		GameObject newItemInfo = NGUITools.AddChild(this.itemInfoRoot.gameObject, this.itemInfoPrefab);
		newItemInfo.GetComponent<ItemCard>().SetItem(result.resultItem, ItemCard.ItemCardType.Inventory);
	}
	
}
