/*
 * Drives the main menu screen. Awake loads the header and chat UI under the child UI camera, then
 * hides the encounter button and the avatar rotation arrows. The private scene methods each hand
 * off to SceneSelector. The play and property sub menus are toggled so that opening one closes the
 * other. Web panels for the notice and the questionnaire are built under ui2dCamera. The Android
 * back button closes the first open panel among the sub menus and the mini profile window.
 */
using System;
using UnityEngine;
using Eagle;
using Eagle.UI;
using Solleren.Eagle.Network;
using CharacterInfo = Solleren.Eagle.Network.CharacterInfo;

public class MainMenuHUD : UIBehaviour
{
	public GameObject ui2dCamera;
	[SerializeField]
	private GameObject encountButton = null;

	[SerializeField]
	private UISprite presentBoxSprite = null;
	[SerializeField]
	private UILabel presentItemCountLabel = null;
	[SerializeField]
	private UISprite presentItemCountSprite = null;

	[SerializeField]
	private SubMenuButton playSubMenuButton = null;
	[SerializeField]
	private GameObject playMainMenuButton = null;
	[SerializeField]
	private GameObject golfPlayButton = null;
	[SerializeField]
	private GameObject propertyMainMenuButton = null;
	[SerializeField]
	private SubMenuButton propertySubMenuButton = null;
	[SerializeField]
	private GameObject compositionButton = null;
	[SerializeField]
	private GameObject gachaButton = null;
	[SerializeField]
	private MiniProfileWindow miniProfileWindow = null;
	[SerializeField]
	private GameObject avatarRotationArrowPanel = null;

	[SerializeField]
	private GameObject noticeWebPanelPrefab = null;

	[SerializeField]
	public MainMenuBalloonList Balloons = null;

	[SerializeField]
	private UISprite joinPersonsBg = null;
	[SerializeField]
	private UILabel joinPersonsLabel = null;

	#region private member
	/// <summary>
	/// Dark grey tint used for the present box while it is empty or the tutorial is unfinished.
	/// </summary>
	static Color32 inactiveTint = new Color32(80, 80, 80, 255);
	#endregion private member

	#region public method

	void Awake()
	{
		LoadUi2dObjects();
		ShowEncountButton( false );
		ShowAvatarRotationArrow( false );
	}

	/// <summary>
	/// お知らせ画面表示
	/// </summary>
	/// <param name="onClose">閉じた時のコールバック</param>
	public void OpenNotice(Action onClose)
	{
		NoticeWebPanel panel = SetupWebView();
		// The close callback is attached before the URL is loaded.
		panel.onClose += onClose;
		panel.LoadURL(UrlManager.GetWebViewUrl("NEWS"));
	}

	/// <summary>
	/// チュートリアルのfsmに、変数を入力
	/// </summary>
	public void SetFsmVariables()
	{
		// Each name must match a variable defined in the tutorial FSM.
		HutongGames.PlayMaker.FsmVariables variables = TutorialManager.Instance.Fsm.FsmVariables;
		variables.GetFsmGameObject( "ui2dCamera" ).Value = ui2dCamera;
		variables.GetFsmGameObject( "playMainMenuButton" ).Value = playMainMenuButton;
		variables.GetFsmGameObject( "golfPlayButton" ).Value = golfPlayButton;
		variables.GetFsmGameObject( "propertyMainMenuButton" ).Value = propertyMainMenuButton;
		variables.GetFsmGameObject( "compositionButton" ).Value = compositionButton;
		variables.GetFsmGameObject( "gachaButton" ).Value = gachaButton;
		variables.GetFsmString( "CharacterName" ).Value = WebAPIManager.GetInstance().CharacterInfo.Name;
	}

	#endregion public method

	#region private method

	/// <summary>
	/// Ui2dObjectのロード
	/// </summary>
	void LoadUi2dObjects()
	{
		// The first UICamera among this object's children serves as the parent for the loaded UI.
		var uiCamera = transform.GetComponentInChildren<UICamera>();
		var parent = uiCamera.transform; // アンカーとしてのuiCameraを取得
		LoadChildUI( parent, "UIs/HeaderUI/Header UI" );
		LoadChildUI( parent, GuildChatUI.chatUIPath );
	}

	// ---------------
	// テキストリンク
	// ---------------

	/// <summary>
	/// リンク先のWebViewを開いて、WebViewObjectを返却する
	/// </summary>
	/// <returns>生成したWebViewパネル</returns>
	NoticeWebPanel SetupWebView()
	{
		// The panel is created under ui2dCamera and then given that object's Camera.
		var panel = LoadChildUIFromPrefab(ui2dCamera.transform, noticeWebPanelPrefab)
			.GetComponent<NoticeWebPanel>();
		panel.SetupWebView(ui2dCamera.GetComponent<Camera>());
		return panel;
	}

	void OnPressReturnButton()
	{
		// WebViewが無ければお知らせを開く
		if ( WebViewManager.Instance.uniWebView == null )
		{
			// An empty handler satisfies OpenNotice's close callback.
			OpenNotice(()=>{});
		}
	}

	// ---------------
	// 画面遷移
	// ---------------

	void LoadLockerRoom()
	{
		SceneSelector.LoadLockerRoom();
	}

	void LoadComposition()
	{
		SceneSelector.LoadComposition();
	}

	void LoadGacha()
	{
		SceneSelector.LoadGacha( (int)( GachaManager.GachaMode.GACHA_TOP ) );
	}

	void LoadCourseSelect()
	{
		SceneSelector.LoadCourseSelect();
	}

	void LoadGuild()
	{
		SceneSelector.LoadGuild();
	}

	void LoadReplayCourseSelect()
	{
		SceneSelector.LoadReplayHoleSetSelect();
	}

	void LoadPresentBox()
	{
		// Nothing happens when there are no presents.
		if ( WebAPIManager.GetInstance().CharacterInfo.PresentItemCount > 0 )
		{
			SceneSelector.LoadPresentBox();
		}
	}

	void LoadCloset()
	{
		SceneSelector.LoadCloset();
	}

	void LoadItemShop()
	{
		SceneSelector.LoadItemShop(ShopHUD.Mode.Inventory,null);
	}

	/// <summary>
	/// 参加用イベント画面へ遷移
	/// </summary>
	void LoadEvent()
	{
		SceneSelector.LoadEvent();
	}

	// ---------------
	// MainMenuButton
	// ---------------

	void TogglePlaySubMenu()
	{
		ToggleSubMenu( playSubMenuButton, propertySubMenuButton );
		TutorialManager.Instance.SendEvent("OPEN SUB MENU");
	}

	void TogglePropertySubMenu()
	{
		ToggleSubMenu( propertySubMenuButton, playSubMenuButton );
		TutorialManager.Instance.SendEvent("OPEN PROPERTY SUB MENU");
	}

	void ToggleSubMenu( SubMenuButton subMenu, SubMenuButton associatedSubMenu )
	{
		// Closing leaves the other menu alone; opening also closes the other, so at most one of
		// the pair is left open.
		if ( subMenu.IsOpen )
		{
			subMenu.CloseSubMenu();
		}
		else
		{
			subMenu.OpenSubMenu();
			associatedSubMenu.CloseSubMenu();
		}
	}

	// ---------------
	// ゴルフプレイボタン
	// ---------------

	/// <summary>
	/// ゴルフプレイボタンの有効化/無効化
	/// </summary>
	/// <param name="show">表示するか</param>
	public void ShowEncountButton( bool show )
	{
		// A missing or destroyed button reference makes this a no-op.
		if ( !encountButton )
		{
			return;
		}
		encountButton.SetActive( show );
	}

	// ---------------
	// プレゼントBOX
	// ---------------

	/// <summary>
	/// プレゼントBOX個数表示更新
	/// </summary>
	/// <param name="count">表示個数</param>
	public void UpdatePresentBoxInfo( int count )
	{
		bool inactive = ( count <= 0 );
		presentItemCountLabel.text = count.ToString();

		Color32 color = inactiveTint;
		// White only when the count is positive and the tutorial is achieved; a count of 3 before
		// the tutorial still shows grey.
		if ( !inactive && TutorialManager.Instance.IsTutorialAchieved() )
		{
			color = Color.white;
		}
		presentBoxSprite.color = color;
		presentItemCountSprite.color = color;
		presentItemCountLabel.color = color;
	}

	// ---------------
	// Mini Profile Window
	// ---------------

	/// <summary>
	/// ミニプロフィールWindowの開閉を切り替える
	/// </summary>
	public void ToggleMiniProfileWindow( MainMenuAvatar avatar )
	{
		// activeInHierarchy stays true while a sub menu's closing tween plays, so the window is
		// also refused during that animation.
		if ( propertySubMenuButton.gameObject.activeInHierarchy || playSubMenuButton.gameObject.activeInHierarchy )
		{
			return;	// サブメニュー表示中の場合は開かない
		}

		var characterInfo = avatar.CharacterInfo;
		var equipmentInfo = avatar.EquipmentInfo;

		if ( miniProfileWindow.IsOpen )
		{
			miniProfileWindow.Close();
		}
		else
		{
			miniProfileWindow.Open( characterInfo, equipmentInfo );
		}
	}

	/// <summary>
	/// ミニプロフィールWindowを情報を更新する
	/// </summary>
	public void UpdateMiniProfileInfo( MainMenuAvatar avatar )
	{
		// A closed window is not refreshed.
		if ( !miniProfileWindow.IsOpen )
		{
			return;
		}

		var characterInfo = avatar.CharacterInfo;
		var equipmentInfo = avatar.EquipmentInfo;

		miniProfileWindow.UpdateInfo( characterInfo, equipmentInfo );
	}

	public void UpdateJoinPersonsLabel( int count )
	{
		joinPersonsLabel.text = count.ToString();
		// At zero the text is still set, but both the label and its background are hidden.
		joinPersonsBg.enabled = joinPersonsLabel.enabled = ( count > 0 );
	}

	public void ShowAvatarRotationArrow( bool enable )
	{
		avatarRotationArrowPanel.SetActive( enable );
	}

	/// <summary>
	/// アンケート回答画面表示
	/// </summary>
	void OpenQuestionnaire()
	{
		SetupWebView().LoadURL(UrlManager.GetWebViewUrl("QUESTIONNAIRE"));
	}

	public void OpenRetireReplayBattle( CharacterInfo before, CharacterInfo after, Action next )
	{
		// Rank and points are merged as rank*1000 + points; for example, rank 3 with 250 points
		// before and rank 3 with 100 after gives 3250 - 3150 = 150 lost, which the dialog shows.
		int beforeRankTotalPoint = before.Rank * 1000 + before.RankPoints;
		int afterRankTotalPoint = after.Rank * 1000 + after.RankPoints;
		int subTotalPoint = beforeRankTotalPoint - afterRankTotalPoint;
		if ( subTotalPoint > 0 )
		{
			YesNoDialogPanel panel = YesNoDialogPanel.CreateDialog( ui2dCamera.transform,
				TextManager.Format( "BATTLE_RETIRE_MESSAGE", subTotalPoint ),
				TextManager.GetString( "BATTLE_RETIRE_TITLE" ),
				YesNoDialogPanel.DIALOG_TYPE.YES_ONLY );
			// With a yes-only dialog, next runs only when yes is clicked.
			panel.onYesClick += next;
		}
		else
		{
			if(next != null) next();
		}
	}

	public void OnAndroidBackButton( AndroidBackListener listener )
	{
		// The shared flag lets only one handler consume the press; it is set back to false below
		// when nothing was closed, so other listeners can act.
		if ( listener.EventReceived ) return;
		listener.EventReceived = true;
		if ( playSubMenuButton.IsOpen )
		{
			playSubMenuButton.CloseSubMenu();
		}
		else if ( propertySubMenuButton.IsOpen )
		{
			propertySubMenuButton.CloseSubMenu();
		}
		else if ( miniProfileWindow.IsOpen )
		{
			miniProfileWindow.Close();
		}
		else
		{
			listener.EventReceived = false;
		}
	}

	#endregion private method

}
