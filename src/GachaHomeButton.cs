/*
 * A home button with a long-press submenu. A short tap returns to the main menu, while holding for
 * waitTime opens the submenu and switches the button to a return icon. A later tap while the
 * submenu is open closes it.
 */
using UnityEngine;

using Eagle;

public class GachaHomeButton : MonoBehaviour {
	public GameObject subMenuPrefab;
	public GameObject subMenuTitlePrefab;
	public GameObject subMenuBGPrefab;
	public GameObject subMenuRoot;

	private readonly float waitTime = 0.3f;
	private bool prevSubMenuActive;

	private bool IsSubMenuActive {
		get {
			return subMenuRoot.activeInHierarchy;
		}
	}

	private UIImageButton imageButton;
	private UISprite sprite;
	private InstantiateLongPressEffect instantiatePressEffect;

	#region private function

	private void Awake() {
		imageButton = GetComponent<UIImageButton>();
		sprite = GetComponentInChildren<UISprite>();
		instantiatePressEffect = GetComponentInChildren<InstantiateLongPressEffect>();

		// 順番をこの通りにしないと上から表示がうまくいかないので気をつけて

		var window = NGUITools.AddChild(subMenuRoot, subMenuPrefab);
		var pos = window.transform.localPosition;
		pos.z = -1f;
		window.transform.localPosition = pos;

		NGUITools.AddChild(subMenuRoot, subMenuTitlePrefab);

		NGUITools.AddChild(subMenuRoot, subMenuBGPrefab);
	}

	private void OnPress(bool isPressed) {
		if (isPressed) {
			// Remembering whether the submenu was already open lets the release tell a closing tap
			// apart from the end of the press that opened it.
			prevSubMenuActive = IsSubMenuActive;
			Invoke("ShowSubMenuObject", waitTime);
		} else {
			CancelInvoke("ShowSubMenuObject");

			// A hidden submenu on release means the hold was shorter than waitTime, so the tap
			// goes to the main menu through the dialog check.
			if (!IsSubMenuActive) {
				SmartictDialog.CheckFlagAndShowDialog(() => SceneSelector.LoadMainMenu());
			} else if (prevSubMenuActive) {
				subMenuRoot.SetActive(false);
				ChangeImageButtonSprite(false);
			}
		}
		ChangeLongPressEffect(isPressed);
	}

	// ドラッグ中はメニュー表示中止
	private void OnDrag(Vector2 delta) {
		// A drag before waitTime elapses stops the submenu from opening, and a menu that is
		// already open stays as it is.
		CancelInvoke("ShowSubMenuObject");
		ChangeLongPressEffect(false);
	}

	private void ShowSubMenuObject() {
		subMenuRoot.SetActive(true);
		ChangeImageButtonSprite(true);

		ChangeLongPressEffect(false);
	}

	private void ChangeImageButtonSprite(bool isActive) {
		if (isActive) {
			imageButton.hoverSprite   = "button_return_off";
			imageButton.normalSprite  = "button_return_off";
			imageButton.pressedSprite = "button_return_on";
			sprite.spriteName         = "button_return_on";
		} else {
			imageButton.hoverSprite   = "Home off";
			imageButton.normalSprite  = "Home off";
			imageButton.pressedSprite = "Home on";
			sprite.spriteName         = "Home off";
		}
	}

	private void ChangeLongPressEffect(bool show) {
		// The press effect shows only while the button is pressed and the submenu is closed.
		if (show && !IsSubMenuActive) {
			instantiatePressEffect.Show();
		} else {
			instantiatePressEffect.Hide();
		}
	}

	#endregion

	#region Android Back Button

	public void OnAndroidBackButton(AndroidBackListener listener) {
		listener.EventReceived = true;
		// Back reloads the gacha top rather than going to the main menu.
		SceneSelector.LoadGacha((int)GachaManager.GachaMode.GACHA_TOP);
	}

	#endregion
}
