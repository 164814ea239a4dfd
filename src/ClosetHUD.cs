/*
 * ClosetHUD builds the closet screen's 2D UI by instantiating header, background, hint, chat and
 * item-select prefabs under one UI camera. It then wires the item-select panel to the hint label,
 * and to a header gold refresh after a sale. CodeInputHUD reads a shared code mode, shows only the
 * matching input panel, and sends the entered text to the web API call for that mode. On success
 * it shows a confirmation dialog and clears the input.
 */
using System;
using System.Collections.Generic;
using Eagle;
using Eagle.UI;
using Eagle.Sam;
using UnityEngine;
using Solleren.Eagle.Network;

public class ClosetHUD : UIBehaviour
{
	[SerializeField] UICamera camera2D;
	[SerializeField] GameObject headerPrefab;
	[SerializeField] GameObject backgroundPrefab;
	[SerializeField] GameObject hintPrefab;
	[SerializeField] GameObject itemDetailDialogPrefab;
	[SerializeField] GameObject itemSelectPrefab;
	[SerializeField] GameObject confirmDialogPrefab;
	[SerializeField] GameObject chatPrefab;

	/// <summary>
	/// Kept so RefreshHeader can message the header instance created in Load2DUIObjects; it stays
	/// null until Start has run.
	/// </summary>
	GameObject header;

	void Start()
	{
		Load2DUIObjects();
	}

	void Load2DUIObjects()
	{
		header = LoadChildUIFromPrefab(camera2D.transform, headerPrefab);
		LoadChildUIFromPrefab(camera2D.transform, backgroundPrefab);
		GameObject hintObj = LoadChildUIFromPrefab(camera2D.transform, hintPrefab);
		// The hint label is taken from the instantiated hint object, not the prefab, so mode
		// changes in the item panel update the on-screen text.
		ClosetHintLabel closetHintLabel = hintObj.GetComponent<ClosetHintLabel>();
		LoadChildUIFromPrefab(camera2D.transform, chatPrefab);

		GameObject itemSelectObj = LoadChildUIFromPrefab(camera2D.transform, itemSelectPrefab);
		ClosetItemSelectPanel itemSelect = itemSelectObj.GetComponent<ClosetItemSelectPanel>();
		itemSelect.closetHintLabel = closetHintLabel;
		// After a sale the gold total changes, so the header is told to redraw it.
		itemSelect.onItemsSold += RefreshHeader;
	}

	void OnPressReturnButton()
	{
		SceneSelector.LoadMainMenu();
	}

	public void RefreshHeader()
	{
		// SendMessage calls any OnUpdateGold method on the header's components by name.
		header.SendMessage("OnUpdateGold");
	}
}

public class CodeInputHUD : Eagle.UI.UIBehaviour
{
	[SerializeField] GameObject changeNamePanel;
	[SerializeField] GameObject characterSearchPanel;
	[SerializeField] GameObject inviteCodePanel;
	[SerializeField] GameObject serialCodePanel;
	[SerializeField] GameObject passCodePanel;

	CodeInputPanel codeInputPanel;

	/// <summary>
	/// Maps each code mode to its panel; it is filled once in Start, since Dictionary.Add throws on
	/// a repeated key.
	/// </summary>
	Dictionary<CodeType, GameObject> panels = new Dictionary<CodeType, GameObject>();

	/// <summary>
	/// The mode is kept in a shared store under the key "CodeType" rather than in this instance, so
	/// whoever sets it decides which panel Start shows.
	/// </summary>
	public static CodeType? Mode
	{
		get { return (CodeType?)SharedObjectManager.Get("CodeType"); }
		set { SharedObjectManager.Register("CodeType", value); }
	}

	void Start()
	{
		LoadUIs();

		InitializePanelCollection();
		ActivateInputPanel();
	}

	void LoadUIs()
	{
		UICamera camera = GetComponentInChildren<UICamera>();
		LoadChildUI(camera.transform, "UIs/HeaderUI/Header UI");
		LoadChildUI(camera.transform, GuildChatUI.chatUIPath);
	}

	void InitializePanelCollection()
	{
		panels.Add(CodeType.CHANGE_NAME, changeNamePanel);
		panels.Add(CodeType.CHARACTER, characterSearchPanel);
		panels.Add(CodeType.INVITE, inviteCodePanel);
		panels.Add(CodeType.SERIAL, serialCodePanel);
		panels.Add(CodeType.PASS, passCodePanel);
	}

	void ActivateInputPanel()
	{
		foreach (var element in panels)
		{
			// Only the panel whose key equals Mode stays active; when Mode is null every panel is
			// hidden and codeInputPanel is left null.
			element.Value.SetActive(Mode == element.Key && Mode != null);

			if (Mode == element.Key && Mode != null)
			{
				codeInputPanel = element.Value.GetComponentInChildren<CodeInputPanel>();

				// In name-change mode the first label is prefilled with the current character
				// name.
				if (Mode == CodeType.CHANGE_NAME)
				{
					codeInputPanel.SetCharacterName();
				}
			}
		}
	}

	void OnPressSubmitButton()
	{
		string input = codeInputPanel.Code.Trim();
		// Input that is empty after trimming is sent as the literal "(space only)" rather than as
		// an empty string.
		if (string.IsNullOrEmpty(input)) {
			input = "(space only)";
		}

		if (Mode.HasValue)
		{
			// Only INVITE, SERIAL and PASS send a request here; CHANGE_NAME and CHARACTER fall
			// through with no action.
			switch (Mode)
			{
				case CodeType.INVITE: UseInviteCode(input); break;
				case CodeType.SERIAL: UseSerialCode(input); break;
				case CodeType.PASS: UsePassCode(input); break;
			}
		}
	}

	void UseInviteCode(string code)
	{
		WebAPIManager webAPI = WebAPIManager.GetInstance();
		// The second argument re-runs this method with the same code, so a retry resends the
		// identical request.
		webAPI.WebAPI.StartTask(
			webAPI.WebAPI.Interface.UseInviteCodeAsync(webAPI.UserInfo.SelectedCharacterId, code)
			.OnComplete((t) => {
				if(t.IsCompleted) {
					ShowReceiveDialog(TextManager.GetString("INVITE_CODE_NAME"));
					// The server's total present count replaces the locally cached count.
					webAPI.CharacterInfo.PresentItemCount = t.Result.AllPresentCount;
				}
			}),
			() => UseInviteCode(code),
			true
		);
	}

	void UseSerialCode(string code)
	{
		WebAPIManager webAPI = WebAPIManager.GetInstance();
		webAPI.WebAPI.StartTask(
			webAPI.WebAPI.Interface.UseSerialCodeAsync(webAPI.UserInfo.SelectedCharacterId, code)
			.OnComplete((t) => {
				if(t.IsCompleted) {
					ShowReceiveDialog(TextManager.GetString("SERIAL_CODE_NAME"));
					webAPI.CharacterInfo.PresentItemCount = t.Result.AllPresentCount;
				}
			}),
			() => UseSerialCode(code),
			true
		);
	}

	void UsePassCode(string code)
	{
		WebAPIManager webAPI = WebAPIManager.GetInstance();
		webAPI.WebAPI.StartTask(
			webAPI.WebAPI.Interface.UsePassCodeAsync(webAPI.UserInfo.SelectedCharacterId, code)
			.OnComplete((t) => {
				if(t.IsCompleted) {
					ShowReceiveDialog(TextManager.GetString("PASS_CODE_NAME"));
					webAPI.CharacterInfo.PresentItemCount = t.Result.AllPresentCount;
				}
			}),
			() => UsePassCode(code),
			true
		);
	}

	void ShowReceiveDialog(string codeType)
	{
		var camera = this.GetComponentInChildren<UICamera> ();
		// The code-type name is placed directly before the receive message, e.g. "Serial code" + "
		// received" with no separator added.
		var text = string.Format("{0}{1}", codeType, TextManager.GetString("CODE_RECEIVE_MESSAGE"));
		YesNoDialogPanel.CreateDialog(camera.transform, text, "OK", YesNoDialogPanel.DIALOG_TYPE.YES_ONLY);

		codeInputPanel.ClearUILabelText();
	}

	void OnPressReturnButton()
	{
		SceneSelector.LoadMainMenu();
	}
}
