/*
 * One draw option in a gacha panel, with its draw type and gacha taken from master data by
 * character gender. It greys itself out when box stock or the player's balance cannot cover the
 * draw. On click it sends the draw type up to ExecuteGacha. The panel feeds it box stock through
 * SetBoxGachaParam and OnResetGacha.
 */
using UnityEngine;
using System.Collections.Generic;

using Solleren.Eagle;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using System.Linq;

public class GachaExecuteButton : MonoBehaviour {
	[SerializeField]
	private int gachaDrawTypeCodeMale;

	[SerializeField]
	private int gachaDrawTypeCodeFemale;

	[SerializeField]
	private UILabel costLabel;

	[SerializeField]
	private UILabel drawCountLabel;

	/// <summary>
	/// Box items remaining, summed from the status list; it stays zero until the panel supplies
	/// one.
	/// </summary>
	private int boxGachaContaintsItemSum;

	private bool colorDisabled;
	private readonly Color32 disableColor = new Color32(87, 87, 87, 255);

	private GACHA_DRAW_TYPE_DATA data;

	private GACHA_DATA gacha;

	private void Start() {
		var drawCode = WebAPIManager.GetInstance().CharacterInfo.Gender == 1 ? gachaDrawTypeCodeMale : gachaDrawTypeCodeFemale;

		data = MasterDataManager.Instance.Get<GachaDrawTypeTable>().Get(drawCode);
		gacha = MasterDataManager.Instance.Get<GachaTable>().Get(data.master_gacha_code);

		OnBoxGachaStatusUpdate();
		UpdateDrawableCount();
	}

	public void OnBoxGachaStatusUpdate() {
		// OnEnable can run before Start has loaded data, so this returns early until both records
		// exist.
		if (gacha == null || data == null || !gameObject.activeInHierarchy) {
			return;
		}

		if (GachaExecute.EnoughBoxGachaItem(gacha, data, boxGachaContaintsItemSum) == false) {
			ColorDisable();
		} else {
			ColorEnable();
		}

		// The money check can only add greying. CP costs stay coloured so that a click still
		// reaches the shop dialog in OnClick.
		if (GachaExecute.EnoughMoney(data) == false && data.cost_type != GACHA_COST_TYPE.CP) {
			ColorDisable();
		}
	}

	private void OnClick() {
		if (GachaExecute.EnoughBoxGachaItem(gacha, data, boxGachaContaintsItemSum) == false) {
			return;
		}
		
		if (GachaExecute.EnoughMoney(data) == false) {
			if (data.cost_type == GACHA_COST_TYPE.CP) {
				GachaExecute.OpenNotEnoughMoneyDialog();
			}
			return;
		}

		SendMessageUpwards("ExecuteGacha", data);
	}

	private void OnEnable() {
		OnBoxGachaStatusUpdate();
		UpdateDrawableCount();
	}

	public void SetBoxGachaParam(List<int> boxContentsNum) {
		boxGachaContaintsItemSum = boxContentsNum.Sum();
		OnBoxGachaStatusUpdate();
	}

	public void OnResetGacha() {
		if (data == null) {
			return;
		}
		// Sets stock to exactly one draw so the box check passes again; colours are not refreshed
		// here.
		boxGachaContaintsItemSum = data.draw_count;
	}

	private void ColorEnable() {
		if (!colorDisabled) {
			return;
		}

		colorDisabled = false;

		foreach (var widget in GetComponentsInChildren<UIWidget>()) {
			var alpha = widget.alpha;
			widget.color = Color.white;
			widget.alpha = alpha;
		}
	}

	private void ColorDisable() {
		if (colorDisabled) {
			return;
		}

		colorDisabled = true;

		foreach (var widget in GetComponentsInChildren<UIWidget>()) {
			// Multiplying tints each widget's current colour, and alpha is unchanged because
			// disableColor's alpha is 255.
			widget.color *= disableColor;
		}
	}

	private void UpdateDrawableCount() {
		if (drawCountLabel == null || costLabel == null || data == null) {
			return;
		}

		if (data.cost_type == GACHA_COST_TYPE.FREE) {
			// Counts how many of this draw the free points can buy, capped at draw_count. With 25
			// points, a cost of 10 and a draw_count of 10, the count is 2 and the cost shown is
			// 20. Below one draw, the labels keep their previous text.
			var count = WebAPIManager.GetInstance().UserInfo.GachaPoints / data.cost_value;
			count = count > data.draw_count ? data.draw_count : count;

			if (count > 0) {
				drawCountLabel.text = count.ToString();
				costLabel.text = (data.cost_value * count).ToString();
			}
		}
	}
}
