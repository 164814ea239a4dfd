/*
 * Shown at initialization and again whenever the model clears all items; hidden as soon as a base
 * item is set.
 */
using UnityEngine;

public class CompositionHelpPanel : CompositionUIBehaviour {

	public override void Initialize (CompositionModel model) {
		base.Initialize(model);
		model.onSetBaseItem += OnSetBaseItem;
		model.onClearAllItems += OnClearAllItems;
		gameObject.SetActive(true);
	}

	public void OnSetBaseItem (CompositionItem item) {
		gameObject.SetActive(false);
	}

	public void OnClearAllItems () {
		gameObject.SetActive(true);
	}
	
}
