/*
 * Drives one gacha panel from its GachaData: a box gacha also fetches live box stock, and the
 * panel opens an execute dialog whose buttons call back into ExecuteGacha. Box stock from the
 * status request goes to the rarity cards and execute buttons. It is also summed into
 * boxGachaInfo, which greys out the panel button when the box is empty. A successful draw stores
 * the gacha, draw type, items and box info in SharedObjectManager, then loads the performance
 * scene. LoadFinished turns true once Start or the box status response has finished setting the
 * panel up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Solleren.Eagle;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using Eagle;
using Eagle.UI;


	public class Gacha : UIBehaviour {
		/// <summary>
		/// ExecuteGacha registers draw results under these keys just before loading the performance
		/// scene.
		/// </summary>
		public static readonly string sharedKeyGachaData			= "GachaData";
		public static readonly string sharedKeyGachaDrawTypeData	= "GachaDrawTypeData";
		public static readonly string sharedKeyGachaItemList		= "GachaItem";
		public static readonly string sharedKeyBoxGachaInfo			= "BoxGachaInfo";

		[SerializeField]
		private GameObject dialogRoot;
		public GameObject button;
		public GameObject onceButton;
		[SerializeField]
		private List<GachaExecuteButton> gachaExecuteButtons = new List<GachaExecuteButton>();
		[SerializeField]
		private int gachaCodeMale;
		[SerializeField]
		private int gachaCodeFemale;

		// ガチャポイント管理クラス
		[SerializeField]
		public GachaPointsPanel PointPanel;

		// スペシャルガチャの場合はfalse
		[SerializeField]
		private bool isNormalGacha;

		// ガチャBOXの在庫番号
		[SerializeField]
		public int DotNo;

		// ガチャ画面上部に描画されるアイコンのAtlasキー名
		[SerializeField]
		public string IconSpriteName;

		[SerializeField]
		private BoxGachaDetail boxGachaDetail;
		[SerializeField]
		private UILabel[] gachaTitleLabels;
		[SerializeField]
		private UILabel boxRemainLabel;
		[SerializeField]
		private UILabel boxTotalLabel;
		[SerializeField]
		private string gachaTotalFormat = "/{0}";
		private readonly Color disableColor = new Color32(87, 87, 87, 255);

		private List<BoxGachaRarityCard> rarityCards;
		private bool buttonDisabled;
		private BOX_GACHA_DATA boxGachaInfo;

		public event Action<Gacha> onExecuteDialogChange;

		public bool LoadFinished { get; private set; }

		/// <summary>
		/// A gender of 1 selects the male code; any other value selects the female code.
		/// </summary>
		public int GachaCode {
			get {
				return WebAPIManager.GetInstance().CharacterInfo.Gender == 1 ? gachaCodeMale : gachaCodeFemale;
			}
		}

		[SerializeField]
		private static List<Gacha> prefabs;

		public bool IsNormalGacha {
			get {
				return isNormalGacha;
			}
		}

		public GACHA_DATA GachaData { get; set; }

		[SerializeField]
		private List<BoxCollider> clickableList = new List<BoxCollider>();

		/// <summary>
		/// The getter reads only this object's collider, while the setter also switches every
		/// collider in clickableList.
		/// </summary>
		public bool Clickable {
			get {
				return GetComponent<BoxCollider>().enabled;
			}

			set {
				GetComponent<BoxCollider>().enabled = value;
				foreach (var clickable in clickableList) {
					clickable.enabled = value;
				}
			}
		}

		public bool IsExcuteDialogVisible {
			get {
				return dialogRoot.activeInHierarchy;
			}
		}

		/// <summary>
		/// Panels start unclickable and unloaded. Rarity cards are gathered only here, so cards
		/// added later never receive box counts.
		/// </summary>
		private void Awake() {
			Clickable = false;
			LoadFinished = false;

			rarityCards = GetComponentsInChildren<BoxGachaRarityCard>().ToList();

			if (boxGachaDetail != null) {
				boxGachaDetail.Gacha = this;
			}
		}

		private void Start() {
			// Titles are written only if GachaData was assigned before Start runs.
			if (gachaTitleLabels != null && GachaData != null) {
				SetGachaTitleLabelText();
			}

			// Non-box gachas, or panels with no data, need no server state and count as loaded at
			// once.
			if (GachaData == null || GachaData.gacha_type != 2) {  // 2 = BOXガチャ
				LoadFinished = true;
				return;
			}

			GetBoxGachaStatusAsync();
		}

		private void SetGachaTitleLabelText() {
			foreach (var label in gachaTitleLabels) {
				label.text = GachaData.gacha_title;
			}
		}

		private void SetBoxRemainLabelText(BOX_GACHA_DATA boxGachaData) {
			if (boxRemainLabel == null || boxTotalLabel == null) {
				return;
			}

			boxRemainLabel.text = boxGachaData.contents_num.ToString();
			boxRemainLabel.color = GachaColor.Get(boxGachaData.contents_num, boxGachaData.total_num);

			boxTotalLabel.text = string.Format(gachaTotalFormat, boxGachaData.total_num);
		}

		/// <summary>
		/// On failure, the retry callback passed to StartTask reissues this same request. On
		/// success, the result lists go whole to the rarity cards and buttons, and their sums
		/// become the totals: BoxContents [2, 5, 0] gives contents_num 7. LoadFinished stays false
		/// until a success arrives.
		/// </summary>
		public void GetBoxGachaStatusAsync() {
			var webAPIManager = WebAPIManager.GetInstance();
			var webAPI = webAPIManager.WebAPI;

			var task = webAPI.Interface.BoxGachaStatusAsync(webAPIManager.UserInfo.SelectedCharacterId, GachaData.code).OnComplete(t =>
			{
				if (t.IsCompleted) {
					foreach (var rarityCard in rarityCards) {
						rarityCard.Set(t.Result.BoxContents, t.Result.BoxTotal);
					}

					foreach (var button in gachaExecuteButtons) {
						button.SetBoxGachaParam(t.Result.BoxContents);
					}

					boxGachaInfo = new BOX_GACHA_DATA();
					boxGachaInfo.contents_num 	= t.Result.BoxContents.Sum();
					boxGachaInfo.total_num 		= t.Result.BoxTotal.Sum();
					SetBoxRemainLabelText(boxGachaInfo);

					// An empty box greys the panel button, and OnClick then ignores presses until
					// a later status shows stock.
					if (boxGachaInfo.contents_num <= 0) {
						DisableGachaButton();
					} else {
						EnableGachaButton();
					}

					LoadFinished = true;
				}
			});

			webAPI.StartTask(task, () => GetBoxGachaStatusAsync());
		}

		/// <summary>
		/// The buttonDisabled guard makes repeated calls no-ops, and only RGB is replaced, so each
		/// widget keeps its own alpha.
		/// </summary>
		private void DisableGachaButton() {
			if (buttonDisabled) {
				return;
			}

			buttonDisabled = true;

			// ボタン全体を灰色に置き換える
			foreach (var widget in button.GetComponentsInChildren<UIWidget>()) {
				var color = widget.color;
				color.r = disableColor.r;
				color.g = disableColor.g;
				color.b = disableColor.b;
				widget.color = color;
			}
		}

		/// <summary>
		/// Sets RGB to white rather than back to any earlier tint, again keeping alpha.
		/// </summary>
		private void EnableGachaButton() {
			if (!buttonDisabled) {
				return;
			}

			buttonDisabled = false;

			// ボタン全体の色を戻す
			foreach (var widget in button.GetComponentsInChildren<UIWidget>()) {
				var color = widget.color;
				color.r = Color.white.r;
				color.g = Color.white.g;
				color.b = Color.white.b;
				widget.color = color;
			}
		}

		/// <summary>
		/// Reached through SendMessageUpwards from a GachaExecuteButton in this panel, once its
		/// box-stock and cost checks pass.
		/// </summary>
		private void ExecuteGacha(GACHA_DRAW_TYPE_DATA drawData) {
			if (GachaData == null) {
				return;
			}

			if (TutorialManager.Instance.TutorialStep == TutorialStepID.FreeGacha) {
				SharedObjectManager.Register("TUTORIAL_NORMAL_GACHA", "EXECUTE");
			} else if (TutorialManager.Instance.TutorialStep == TutorialStepID.RareGacha) {
				SharedObjectManager.Register("TUTORIAL_RARE_GACHA", "EXECUTE");
			}
			TutorialManager.Instance.SendEvent("EXECUTE GACHA", false);

			CloseExecuteDialog();

			var webAPIManager = WebAPIManager.GetInstance();
			var webAPI = webAPIManager.WebAPI;

			var task = webAPI.Interface.GachaExecuteAsync(webAPIManager.UserInfo.SelectedCharacterId, GachaData.code, drawData.code).OnComplete(t =>
			{
				if (t.IsCompleted) {
					// Only a box gacha has boxGachaInfo. Its local count drops by the draw size
					// without asking the server again: 7 left with a draw_count of 3 leaves 4. For
					// other gachas, null is registered under the box key.
					if (boxGachaInfo != null) {
						boxGachaInfo.contents_num -= drawData.draw_count;
					}

					SharedObjectManager.Register(sharedKeyGachaData, GachaData);
					SharedObjectManager.Register(sharedKeyGachaDrawTypeData, drawData);
					SharedObjectManager.Register(sharedKeyGachaItemList, t.Result.ItemList);
					SharedObjectManager.Register(sharedKeyBoxGachaInfo, boxGachaInfo);

					// The points deduction is applied locally and is given the number of items
					// actually returned.
					webAPIManager.UserInfo.UseGachaPoints(drawData, t.Result.ItemList.Count);

					GoogleAnalytics.Instance.TrackEvent("Gacha", GachaData.code.ToString(), GachaData.gender_type == GENDER.MALE ? "男" : "女", drawData.draw_count);
					SceneSelector.LoadGachaPerformanceScene();
				}
			});

			// Failure retries the whole method, including the tutorial events.
			webAPI.StartTask(task, () => ExecuteGacha(drawData));
		}



		private void OnClick() {
			if (buttonDisabled) {
				return;
			}
			ShowExecuteDialog();
		}

		private void ShowExecuteDialog() {
			// Resetting the tween first makes the scale animation restart from its beginning each
			// time the dialog opens.
			var executeDialogTween = dialogRoot.GetComponent<TweenScale>();
			executeDialogTween.Reset();
			executeDialogTween.Play(true);

			dialogRoot.SetActive(true);

			// Listeners are told on both open and close and can read IsExcuteDialogVisible to tell
			// which happened.
			if (onExecuteDialogChange != null) {
				onExecuteDialogChange(this);
			}

			TutorialManager.Instance.SendEvent("SHOW EXECUTE DIALOG", false);
		}

		private void CloseExecuteDialog() {
			dialogRoot.SetActive(false);

			if (onExecuteDialogChange != null) {
				onExecuteDialogChange(this);
			}
		}

		/// <summary>
		/// These parameterless entry points open the box detail at the fixed starting positions 0,
		/// 3, 4 or 5.
		/// </summary>
		public void OpenBoxGachaDetail() {
			OpenBoxGachaDetail(0);
		}

		public void OpenBoxGachaDetail3() {
			OpenBoxGachaDetail(3);
		}

		public void OpenBoxGachaDetail4() {
			OpenBoxGachaDetail(4);
		}

		public void OpenBoxGachaDetail5() {
			OpenBoxGachaDetail(5);
		}

		private void OpenBoxGachaDetail(int initPosition) {
			boxGachaDetail.Open(initPosition);
		}

		private void OpenGachaMovieView() {
			NoticeWebPanel.Open(GachaData.movie_url);
		}

		/// <summary>
		/// Returns true when the press closed an open box detail, and false when the caller should
		/// handle it.
		/// </summary>
		public bool OnPressReturnButton() {
			if (boxGachaDetail != null && boxGachaDetail.gameObject.activeSelf) {
				boxGachaDetail.Close();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Each execute button then treats the box as holding exactly one draw's worth of items.
		/// </summary>
		public void OnResetGacha() {
			foreach (var button in gachaExecuteButtons) {
				button.OnResetGacha();
			}
		}

		#region Android Back Button

		public void OnAndroidBackButton(AndroidBackListener listener) {
			// If another listener has already taken the event, this panel ignores it; otherwise it
			// claims the event and closes the dialog.
			if (listener.EventReceived) {
				return;
			}
			listener.EventReceived = true;

			CloseExecuteDialog();
		}

		#endregion
	}
