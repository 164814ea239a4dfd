/*
 * Base for composition UI parts. It stores the model given to Initialize and raises dialog
 * requests as events for a host to handle, instead of creating dialogs itself; with no subscriber,
 * a request is dropped.
 */
using UnityEngine;
using System;

public class CompositionUIBehaviour : MonoBehaviour {
	protected CompositionModel model;
	
	public event Action<string, string, Action> openConfirmDialog;
	public event Action<string, string, Action, Action> openYesNoDialog;
	
	protected virtual void OpenConfirmDialog(string title, string message, Action onClose) {
		if (this.openConfirmDialog != null) {
			this.openConfirmDialog(title, message, onClose);
		}
	}

	protected virtual void OpenYesNoDialog(string title, string message, Action onYes, Action onNo) {
		if (this.openYesNoDialog != null) {
			this.openYesNoDialog(title, message, onYes, onNo);
		}
	}

	/// <summary>
	/// Subclasses call this first, so model is set before they subscribe to its events.
	/// </summary>
	public virtual void Initialize(CompositionModel model) {
		this.model = model;
	}
}
