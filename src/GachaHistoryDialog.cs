/*
 * Shows the player's gacha draw log one server page at a time. Each page request clears the table,
 * rebuilds rows from the result and pads to a fixed row count. It then updates the page label and
 * paging buttons and makes the dialog visible. Back and next wrap around between the first and
 * last page.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Solleren.Eagle;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;

public class GachaHistoryDialog : MonoBehaviour {
	[SerializeField]
	private GameObject recordPrefab;
	[SerializeField]
	private UITable uiTable;
	[SerializeField]
	private UILabel pageLabel;
	[SerializeField]
	private GameObject backButton;
	[SerializeField]
	private GameObject nextButton;

	private Color paginateButtonLabelColor;

	private int currentPageNum;
	private int maxPage;

	#region private method

	private void Awake() {
		// The paging label colour is cached before any greying, so later tints always start from
		// the original colour.
		paginateButtonLabelColor = nextButton.GetComponentInChildren<UILabel>().color;
	}

	private void Start() {
		GetGachaHistory();
	}

	/// <summary>
	/// Start calls this with no argument for page 1; on failure the same page is requested again.
	/// </summary>
	public void GetGachaHistory(int pageNumber = 1) {
		currentPageNum = pageNumber;

		var webAPIManager = WebAPIManager.GetInstance();
		var webAPI = webAPIManager.WebAPI;

		var task = webAPI.Interface.ListGachaLogAsync(webAPIManager.UserInfo.SelectedCharacterId, pageNumber).OnComplete(t =>
		{
			if (t.IsCompleted) {

				maxPage = t.Result.Pages;
				// Clamps the stored page when the requested page is past the last one.
				if (currentPageNum > maxPage) {
					currentPageNum = maxPage;
				}
				DestroyTableChild();
				UpdatePageLabel(currentPageNum, t.Result.Pages);
				CreateRecord(t.Result.GachaLog);

				// The open animation plays only when the dialog goes from hidden to shown, not on
				// page turns.
				if (!gameObject.activeSelf) {
					var tween = GetComponent<TweenScale>();
					tween.Reset();
					tween.Play(true);
				}
				gameObject.SetActive(true);
				UpdatePagingButtonState();
			}
		});

		webAPI.StartTask(task, () => GetGachaHistory(pageNumber));
	}

	private void UpdatePagingButtonState() {
		// Paging is disabled only when there is exactly one page, and labels are tinted from the
		// cached colour rather than their current one.
		var isSinglePage = maxPage == 1;

		Action<GameObject> updateButtonState = button =>
		{
			button.GetComponent<BoxCollider>().enabled = !isSinglePage;
			foreach (var widget in button.GetComponentsInChildren<UIWidget>()) {
				widget.color = isSinglePage ? Color.gray : Color.white;
			}
			foreach (var label in button.GetComponentsInChildren<UILabel>()) {
				label.color = paginateButtonLabelColor * (isSinglePage ? Color.gray : Color.white);
			}
		};

		updateButtonState(backButton);
		updateButtonState(nextButton);
	}

	private void DestroyTableChild() {
		foreach (var child in uiTable.children) {
			if (child != null) {
				NGUITools.Destroy(child.gameObject);
			}
		}
	}

	private void CreateRecord(List<GachaLogInfo> gachaLog) {

		// Pads the table to 11 rows: 4 log entries add 7 blank rows, while 11 or more entries give
		// zero or less and add none.
		var blankRowCount = 11 - gachaLog.Count;

		foreach (var data in gachaLog) {
			var history = NGUITools.AddChild(uiTable.gameObject, recordPrefab).GetComponent<GachaHistoryRecord>();

			var dateTime = DateTime.Parse(data.CreatedAt);
			// Minutes are zero-padded but the other fields are not, so hour 9 and minute 5 show as
			// 9:05.
			history.CreateAt = string.Format("{0}/{1}/{2} {3}:{4:D2}", dateTime.Year, dateTime.Month, dateTime.Day,
				dateTime.Hour, dateTime.Minute);

			var gachaDrawTypeTable = MasterDataManager.Instance.Get<GachaDrawTypeTable>();
			var drawType = gachaDrawTypeTable.Get(data.MasterGachaDrawTypeCode);
			history.GachaTypeName = drawType.gacha_type_name;

			var itemData = MasterDataManager.Instance.GetItemData(data.MasterItemCode);
			history.ItemName = itemData.name;

			history.gameObject.SetActive(true);
		}

		for (var i = 0; i < blankRowCount; ++i) {
			var history = NGUITools.AddChild(uiTable.gameObject, recordPrefab);
			history.SetActive(true);
		}

		// Flags the table to lay out its new children.
		uiTable.repositionNow = true;
	}

	private void UpdatePageLabel(int currentPage, int maxPage) {		
		pageLabel.text = string.Format("{0}/{1}ページ", currentPage, maxPage);
	}

	#endregion

	private void OnBackButton() {
		// Back from the first page wraps to the last, for example from page 1 of 4 to page 4.
		if (currentPageNum == 1) {
			currentPageNum = maxPage;
			GetGachaHistory(currentPageNum);
		} else {
			GetGachaHistory(currentPageNum - 1);
		}
	}

	private void OnNextButton() {
		// Next from the last page wraps around to page 1.
		if (currentPageNum == maxPage) {
			currentPageNum = 1;
			GetGachaHistory(currentPageNum);
		} else {
			GetGachaHistory(currentPageNum + 1);
		}
	}

	private void OnCloseButton() {
		gameObject.SetActive(false);
	}

	#region Android Back Button

	public void OnAndroidBackButton(AndroidBackListener listener) {
		// This always claims the back event and closes, whatever other listeners have done.
		listener.EventReceived = true;
		OnCloseButton();
	}

	#endregion
}
