/*
 * Opens and closes a sub menu with its TweenScale. Opening activates the object and plays the
 * tween forward. Closing plays it backward and names OnSubMenuClosed as the finish callback, so
 * the object is deactivated only when the animation ends. The button sprite is swapped in both
 * directions.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[RequireComponent(typeof(TweenScale))]
public class SubMenuButton : MonoBehaviour {
	[SerializeField]
	private UISprite menuButton = null;
	[SerializeField]
	private string buttonClosedSprite = null;
	[SerializeField]
	private string buttonOpenSprite = null;

	private TweenScale tween;

	void Awake() {
		tween = GetComponent<TweenScale>();
		// Sends the tween's callWhenFinished message to this object, where OnSubMenuClosed lives.
		tween.eventReceiver = gameObject;
	}

	/// <summary>
	/// サブメニューが開いているか
	/// </summary>
	public bool IsOpen {
		get {
			return gameObject.activeInHierarchy;
		}
	}

	/// <summary>
	/// サブメニューを開く
	/// </summary>
	public void OpenSubMenu() {
		gameObject.SetActive( true );
		tween.Play( true );
		// Clearing the callback stops a close that is still pending from deactivating the menu
		// after it reopens.
		tween.callWhenFinished = string.Empty;
		UpdateMenuButtonSprite(true);
	}

	/// <summary>
	/// サブメニューを閉じる
	/// </summary>
	/// <remarks>
	/// 表示状態でのみ動作する
	/// </remarks>
	public void CloseSubMenu() {
		if ( !IsOpen ) {
			//既に非表示であれば何もしない
			return;
		}
		// IsOpen stays true until the reverse tween finishes.
		tween.Play( false );
		tween.callWhenFinished = "OnSubMenuClosed";
		UpdateMenuButtonSprite(false);
	}

	/// <summary>
	/// サブメニュークローズ時のコールバック
	/// </summary>
	private void OnSubMenuClosed() {
		gameObject.SetActive( false );
	}

	private void UpdateMenuButtonSprite(bool isOpen) {
		menuButton.spriteName = isOpen ? buttonOpenSprite : buttonClosedSprite;
		// Resizes the sprite to the new sprite's native size.
		menuButton.MakePixelPerfect();
	}
}
