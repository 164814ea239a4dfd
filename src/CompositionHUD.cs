/*
 * Hosts the composition screen. Initialize stores the model, wires its completion and failure
 * events, and hands the model to each CompositionUIBehaviour found among the children, subscribing
 * to their dialog requests so that dialogs are created here under the child UICamera. Initialize
 * must run before Start, because Start calls GetCharacterItems on the stored model after loading
 * the header and guild chat UI. A completed composition instantiates a result dialog prefab from
 * Resources and asks the header to refresh; a failure shows a yes-only dialog with the error text
 * and no title.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Eagle;
using Eagle.UI;

public class CompositionHUD : UIBehaviour {
	private readonly string resultDialogPath ="UIs/CompositionHUD/2DParts/Result Dialog";
	private readonly string resultDialogRoot = "2D UI Objects/2D UI Camera/Combined_Center/Result Dialog Root";
	
	private CompositionModel compositionModel;

	private List<CompositionUIBehaviour> uiParts;
	private GameObject header;

	public void Initialize(CompositionModel model) {
		this.compositionModel = model;
		model.onCompleteComposition += OnCompleteComposition;
		model.onFailedComposition += OnFailedComposition;
		
		// GetComponentsInChildren without includeInactive only finds parts on active objects, so a
		// part that is inactive at this moment is neither initialized nor subscribed.
		this.uiParts = transform.GetComponentsInChildren<CompositionUIBehaviour>().ToList();
		foreach (CompositionUIBehaviour uiBehaviour in this.uiParts) {
			uiBehaviour.Initialize(model);
			uiBehaviour.openConfirmDialog += OpenConfirmDialog;
			uiBehaviour.openYesNoDialog += OpenYesNoDialog;
		}
	}

	private void Start () {
		this.LoadHeaderUi();
		this.LoadGuildChatUi();
		this.compositionModel.GetCharacterItems();
	}

	public void OnCompleteComposition(CompositionResultInfo result) {
		Transform parent = this.transform.FindChild(this.resultDialogRoot);
		GameObject prefab = Resources.Load(this.resultDialogPath) as GameObject;
		GameObject newPanel = NGUITools.AddChild(parent.gameObject, prefab);
		CompositionResultDialog resultDialog = newPanel.GetComponent<CompositionResultDialog>();
		resultDialog.Initialize(this.compositionModel);
		resultDialog.SetResultInfo(result);
		
		// This calls SetUpHeaderInfo by name through SendMessage on the header created in
		// LoadHeaderUi, so it depends on Start having run.
		this.header.SendMessage("SetUpHeaderInfo");
	}

	public void OnFailedComposition(string errorMessage) {
		OpenConfirmDialog(string.Empty, errorMessage, null);
	}
	
	/// <summary>
	/// The dialog is created under the first UICamera found among the children, and both callbacks
	/// are attached exactly as passed, including null.
	/// </summary>
	public void OpenCommonDialog(string title, string message, YesNoDialogPanel.DIALOG_TYPE type, Action onYes, Action onNo) {
		UICamera cam = transform.GetComponentInChildren<UICamera>();
		YesNoDialogPanel dialog = YesNoDialogPanel.CreateDialog(cam.transform, message, title, type);
		dialog.onYesClick += onYes;
		dialog.onNoClick += onNo;
	}

	public void OpenConfirmDialog(string title, string message, Action onClose) {
		OpenCommonDialog(title, message, YesNoDialogPanel.DIALOG_TYPE.YES_ONLY, onClose, null);
	}

	public void OpenYesNoDialog(string title, string message, Action onYes, Action onNo) {
		OpenCommonDialog(title, message, YesNoDialogPanel.DIALOG_TYPE.YES_NO, onYes, onNo);
	}

	private void LoadHeaderUi() {
		string path = "UIs/HeaderUI/Header UI";
		// The header is placed at local z of -100 under the camera object.
		Vector3 position = new Vector3(0, 0, -100);
		UICamera cam = transform.GetComponentInChildren<UICamera>();
		GameObject prefab = Resources.Load(path) as GameObject;
		this.header = NGUITools.AddChild(cam.gameObject, prefab);
		this.header.transform.localPosition = position;
	}

	private void LoadGuildChatUi() {
        UICamera cam = this.transform.Find("2D UI Objects").GetComponentInChildren<UICamera>();
		LoadChildUI(cam.transform, GuildChatUI.chatUIPath);
	}

	private void OnPressReturnButton () {
		SceneSelector.LoadMainMenu();
	}
}
