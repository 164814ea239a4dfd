/*
 * Shared level and experience display for composition results. Widgets are found by child paths
 * prefixed with ResultPanelRoot, which subclasses override and which is empty here.
 */
using UnityEngine;

public class CompositionResultPanelBase : CompositionUIBehaviour {
	
	protected UILabel levelBeforeLabel;
	protected UILabel levelAfterLabel;
	protected UILabel expLabel;
	protected UIFilledSprite expBar;
	
	protected virtual string ResultPanelRoot {
		get { return string.Empty; }
	}
	
	protected virtual void Awake() {
		this.levelBeforeLabel = transform.FindChild(ResultPanelRoot + "1.Lv/Lv Label").GetComponent<UILabel>();
		this.levelAfterLabel = transform.FindChild(ResultPanelRoot + "1.Lv/Lv Label_after").GetComponent<UILabel>();
		this.expLabel = transform.FindChild(ResultPanelRoot + "2.Exp/Exp Label").GetComponent<UILabel>();
		this.expBar = transform.FindChild(ResultPanelRoot + "2.Exp/Exp Bar/Exp Bar_c").GetComponent<UIFilledSprite>();
	}
	
	/// <summary>
	/// A null result hides the object; otherwise the object is shown and filled through the virtual
	/// SetResultInfo, so a subclass's additions run too.
	/// </summary>
	public virtual void UpdateResultInfo() {
		CompositionResultInfo result = this.model.GetCompositionResultInfo();
		if (result == null) {
			this.gameObject.SetActive(false);
			return;
		} else {
			this.gameObject.SetActive(true);
			SetResultInfo(result);
		}
	}
	
	public virtual void SetResultInfo(CompositionResultInfo result) {
		this.levelBeforeLabel.text = result.beforeLevel + string.Empty;
		this.levelAfterLabel.text = result.afterLevel + string.Empty;
		// A nextLevelExp of zero or less empties the label and the bar, which also avoids a
		// division by zero. The float cast prevents integer division: 30 of 120 shows "30/120"
		// with a fill of 0.25.
		if (result.nextLevelExp > 0) {
			this.expLabel.text = result.remainExp + "/" + result.nextLevelExp;
			this.expBar.fillAmount = (float) result.remainExp / result.nextLevelExp;
		} else {
			this.expLabel.text = string.Empty;
			this.expBar.fillAmount = 0;
		}
	}
	
}
