using System.Collections.Generic;
using UnityEngine;
using Solleren;

/// <summary>
/// ビルボード・アイテム切り替えボタン
/// </summary>
public class ShopModeSwitchButton : MonoBehaviour
{
	// 各ボタンのアクティブ制御対象オブジェクト
	[SerializeField]
	private GameObject[] activeSwitchObjects;

	// モード変更時に送信するメッセージ
	[SerializeField]
	private string sendMessage;

	// sendMessageの送信先のゲームオブジェクト
	[SerializeField]
	private GameObject messageTarget;

	// ボタンのショップ・モード種別
	[SerializeField]
	private ShopHUD.Mode mode;

	// ショップ・モードの管理用変数
	private static ShopHUD.Mode currentMode;

	// 自分自信のListを管理する
	private static List<ShopModeSwitchButton> switchButtonList;

	/// <summary>
	/// Awakes this instance.
	/// </summary>
	private void Awake()
	{
		// The list is static and shared by all buttons; it is created lazily by the first Awake.
		if (switchButtonList == null)
		{
			switchButtonList = new List<ShopModeSwitchButton>();
		}
		switchButtonList.Add(this);
	}
	
	/// <summary>
	/// On destroy event.
	/// </summary>
	private void OnDestroy()
	{
		if (switchButtonList != null)
		{
			// Destroyed buttons are removed so ModeSwitch never touches destroyed objects.
			switchButtonList.Remove(this);
		}
	}

	/// <summary>
	/// Switchs the active.
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	private void SwitchActive(bool active)
	{
		for (int i = 0; i < activeSwitchObjects.Length; i++)
		{
			activeSwitchObjects[i].SetActive(active);
		}
	}
	
	/// <summary>
	/// Raises the click event.
	/// </summary>
	private void OnClick()
	{
		// Clicking the active tab does nothing, so the shop screen is not notified twice for the
		// same mode.
		if (this.mode == currentMode)
		{
			return;
		}
		ModeSwitch(mode);
		this.messageTarget.SendMessage(this.sendMessage, this.mode);
	}
	
	/// <summary>
	/// Switch Method
	/// </summary>
	public static void ModeSwitch(ShopHUD.Mode nextMode)
	{
		currentMode = nextMode;
		
		// Every registered button updates, so only the buttons matching nextMode show their
		// highlight objects.
		switchButtonList.ForEach((button) => button.SwitchActive((button.mode == nextMode)));
	}
}
