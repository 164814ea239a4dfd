/*
 * Keeps a preview of the composition outcome in step with the selection. Initialization and every
 * clear, add or remove call the base's UpdateResultInfo, which hides the panel while the model
 * returns no result.
 */
using UnityEngine;

public class CompositionResultPanel : CompositionResultPanelBase {
	
	public override void Initialize (CompositionModel model) {
		base.Initialize(model);
		model.onClearAllItems += OnClearAllItems;
		model.onAddMaterialItem += OnAddMaterialItem;
		model.onRemoveMaterialItem += OnRemoveMaterialItem;
		UpdateResultInfo();
	}
	
	public void OnClearAllItems() {
		UpdateResultInfo();
	}
	public void OnAddMaterialItem(CompositionItem item) {
		UpdateResultInfo();
	}
	
	public void OnRemoveMaterialItem(CompositionItem item) {
		UpdateResultInfo();
	}
}
