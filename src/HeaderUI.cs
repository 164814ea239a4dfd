/*
 * Runs the top header. It fills in gold, CP, level and experience once, refreshes stamina every
 * frame, and owns a sub-menu built from three Resources prefabs. The return button, the sub-menu
 * button, a long press relayed from HeaderHomeButton and the Android back key all go through the
 * sub-menu's open state, which is read from whether its object is active. An optional subMenuCheck
 * delegate can veto opening the sub-menu and is told whether a long press asked.
 */
using Solleren.UnityNetworking;
using System;
using UnityEngine;

public class HeaderUI : MonoBehaviour
{
	public delegate bool PreCheckOnSubMenu(bool isLongPress);

	[SerializeField] private UILabel goldLabel;
	[SerializeField] private UILabel cpLabel;
	[SerializeField] private UILabel levelLabel;
	[SerializeField] private UISlider levelSlider;
	[SerializeField] private UILabel staminaLabel;
	[SerializeField] private UILabel staminaCountDownLabel;
	[SerializeField] private UISlider staminaSlider;
	[SerializeField] private GameObject staminaCountDown;
	[SerializeField] private UIImageButton subMenuIconBtn;
	[SerializeField] private UISprite subMenuIconSpr;
	[SerializeField] private InstantiateLongPressEffect instantiatePressEffect;
	GameObject subMenuObj;
	SubMenuUI subMenuUI;
	GameObject subMenuTitleObj;
	GameObject subMenuBGObj;

	public event Action<int> onStaminaChanged;
	public GameObject menuButton;
	public GameObject returnButton;
	/// <summary>
	/// Asked only while the sub-menu is closed; returning false keeps it closed. It gets true from
	/// a long press and false from a click.
	/// </summary>
	public PreCheckOnSubMenu subMenuCheck;

	static readonly string subMenuPrefab = "UIs/HeaderUI/SubMenu";
	static readonly string subMenuTitlePrefab = "UIs/HeaderUI/SubMenuTitle";
	static readonly string subMenuBGPrefab = "UIs/HeaderUI/SubMenuBG";
	/// <summary>
	/// Reads subMenuObj, so it is only usable after SetUpSubMenu has built it.
	/// </summary>
	bool IsSubMenuOpen {
		get {
			return subMenuObj.activeInHierarchy;
		}
	}

	void Awake()
	{
		SetUpHeaderInfo();
		SetUpSubMenu();
		// Must come after SetUpSubMenu because it reads IsSubMenuOpen.
		ChangeReturnButtonSprite();
	}

	void Update()
	{
		Solleren.Eagle.Network.CharacterInfo characterInfo = WebAPIManager.GetInstance().CharacterInfo;

		SetStaminaLabel(characterInfo.ExpectedStamina, characterInfo.MaxStamina);
		SetStaminaGauge(characterInfo.StaminaRecoveryProgressRate);
		// Example: 45 seconds restored gives 120 - 45 = 75, which SetStaminaCountDownLabel shows
		// as 1:15.
		SetStaminaCountDownLabel(120f - characterInfo.GetStaminaRestoredSeconds());
		staminaCountDown.SetActive(!characterInfo.IsStaminaMax());
	}

	public void ChangeReturnButtonSprite()
	{
		// The notice sprite shows only on the main menu with the shop and the sub-menu both
		// closed; everywhere else the button shows the return sprite.
		if (Eagle.SceneSelector.IsMainMenu() && !ShopHUD.Opened && !IsSubMenuOpen)
		{
			UpdateReturnButton("Notice off");
		}
		else
		{
			UpdateReturnButton("button_return_off");
		}
	}

	private void UpdateReturnButton(string spriteName)
	{
		var buttonStateComponent = returnButton.GetComponent<UIImageButton>();
		var spriteComponent = returnButton.GetComponentInChildren<UISlicedSprite>();

		spriteComponent.spriteName = buttonStateComponent.normalSprite = buttonStateComponent.hoverSprite = buttonStateComponent.pressedSprite = spriteName;
	}

	/// <summary>
	/// The first match wins: close the sub-menu, else close the profile, else do nothing while a
	/// web task runs. Only after these checks is the press passed to the root object.
	/// </summary>
	void OnPressReturnButton()
	{
		if (IsSubMenuOpen)
		{
			ShowSubMenu(false);
			ChangeReturnButtonSprite();
			return;
		}

		if (CloseProfile())
		{
			return;
		}

		if (WebAPIManager.GetInstance().WebAPI.HasRunningTask())
		{
			return;
		}

		this.transform.root.SendMessage("OnPressReturnButton");
	}

	public bool CloseProfile()
	{
		if(ProfileHUDManager.IsPanelVisible)
		{
			ProfileHUDManager.HidePanel();
			ChangeReturnButtonSprite();
			return true;
		}
		else
		{
			return false;
		}
	}

	public void SetUpHeaderInfo()
	{
		StopCoroutine("CountDownStamina");

		Solleren.Eagle.Network.UserInfo userInfo = WebAPIManager.GetInstance().UserInfo;
		Solleren.Eagle.Network.CharacterInfo characterInfo = WebAPIManager.GetInstance().CharacterInfo;

		levelLabel.text = characterInfo.Level.ToString();

		SetGoldLabel(userInfo.Gold);
		SetCpLabel(userInfo.Cp);
		SetLevelLabel(characterInfo.Level);
		SetExperienceGauge(characterInfo.ExperienceProgressRate);
		SetStaminaLabel(characterInfo.ExpectedStamina, characterInfo.MaxStamina);
		SetStaminaGauge(characterInfo.StaminaRecoveryProgressRate);
		staminaCountDown.SetActive(!characterInfo.IsStaminaMax());
	}

	public void Refresh()
	{
		this.OnUpdateCP();
		this.OnUpdateGold();
	}

	public void OnUpdateCP()
	{
		this.SetCpLabel(WebAPIManager.GetInstance().UserInfo.Cp);
	}

	public void OnUpdateGold()
	{
		this.SetGoldLabel(WebAPIManager.GetInstance().UserInfo.Gold);
	}

	void SetGoldLabel(int gold)
	{
		goldLabel.text = gold.ToString();
	}

	void SetCpLabel(int cp)
	{
		cpLabel.text = cp.ToString();
	}

	void SetLevelLabel(int level)
	{
		levelLabel.text = level.ToString();
	}

	void SetStaminaLabel(int currentStamina, int maxStamina)
	{
		staminaLabel.text = string.Format("{0}/{1}", currentStamina, maxStamina);
	}

	void SetStaminaCountDownLabel(float timer)
	{
		// Minutes and seconds are floored separately and the seconds padded to two digits, so 75
		// shows 1:15 and 9.5 shows 0:09.
		staminaCountDownLabel.text = string.Format("あと{0}:{1:00}", Mathf.Floor(timer / 60), Mathf.Floor(timer % 60));
	}

	void SetExperienceGauge(float experienceProgressRate)
	{
		levelSlider.sliderValue = experienceProgressRate;
	}

	void SetStaminaGauge(float staminaRecoveryProgressRate)
	{
		staminaSlider.sliderValue = staminaRecoveryProgressRate;
	}

	public void SetSubMenuIcon()
	{
		if (Eagle.SceneSelector.IsMainMenu() && !IsSubMenuOpen)
		{
			subMenuIconBtn.normalSprite = "Menu off";
			subMenuIconBtn.hoverSprite = "Menu off";
			subMenuIconBtn.pressedSprite = "Menu on";
			subMenuIconSpr.spriteName = "Menu off";
		}
		else
		{
			subMenuIconBtn.normalSprite = "Home off";
			subMenuIconBtn.hoverSprite = "Home off";
			subMenuIconBtn.pressedSprite = "Home off";
			subMenuIconSpr.spriteName = "Home off";
		}

		subMenuTitleObj.SetActive(IsSubMenuOpen);
		subMenuBGObj.SetActive(IsSubMenuOpen);
		// The long-press effect shows only outside the main menu while the sub-menu is closed.
		instantiatePressEffect.gameObject.SetActive(!Eagle.SceneSelector.IsMainMenu() && !IsSubMenuOpen);
	}

	void SetUpSubMenu(){
		// Each prefab is parented and then reset to zero position and unit scale, so it sits at
		// the header's origin with the header's scale.
		subMenuObj = Instantiate(Resources.Load(subMenuPrefab)) as GameObject;
		subMenuObj.transform.parent = this.transform;
		subMenuObj.transform.localPosition = Vector3.zero;
		subMenuObj.transform.localScale = Vector3.one;

		subMenuTitleObj = Instantiate(Resources.Load(subMenuTitlePrefab)) as GameObject;
		subMenuTitleObj.transform.parent = this.transform;
		subMenuTitleObj.transform.localPosition = Vector3.zero;
		subMenuTitleObj.transform.localScale = Vector3.one;

		subMenuBGObj = Instantiate(Resources.Load(subMenuBGPrefab)) as GameObject;
		subMenuBGObj.transform.parent = this.transform;
		subMenuBGObj.transform.localPosition = Vector3.zero;
		subMenuBGObj.transform.localScale = Vector3.one;

		subMenuUI = subMenuObj.GetComponent<SubMenuUI>();
		subMenuUI.SetUpSubMenuInfo(this);
		// The sub-menu starts hidden; SetSubMenuIcon then sets the icon, title and background for
		// that state.
		subMenuObj.SetActive(false);
		SetSubMenuIcon();
	}

	/// <summary>
	/// HeaderHomeButton's long press calls this with true. The profile is hidden first, even when
	/// the check below vetoes opening.
	/// </summary>
	void ShowSubMenu(bool isActive)
	{
		ProfileHUDManager.HidePanel();

		if (this.IsSubMenuOpen == false && this.subMenuCheck != null && this.subMenuCheck(true) == false)
		{
			return;
		}

		subMenuObj.SetActive(isActive);
		SetSubMenuIcon();
	}

	void OnClickSubMenuButton()
	{
		if (this.IsSubMenuOpen == false && this.subMenuCheck != null && this.subMenuCheck(false) == false)
		{
			return;
		}

		ProfileHUDManager.HidePanel();

		// Outside the main menu, or with the sub-menu open, the button goes to the main menu; on
		// the main menu with it closed, it opens the sub-menu.
		if (Eagle.SceneSelector.IsMainMenu() == false || this.IsSubMenuOpen)
		{
			Eagle.SceneSelector.LoadMainMenu();
		}
		else
		{
			subMenuObj.SetActive(!IsSubMenuOpen);
			SetSubMenuIcon();
			ChangeReturnButtonSprite();
		}
	}

	// Android
	public void OnAndroidBackButton(AndroidBackListener listener) {
		// An open sub-menu takes the back press before anything else.
		if (this.IsSubMenuOpen) {
			listener.EventReceived = true;
			this.ShowSubMenu(false);
			this.ChangeReturnButtonSprite();
			return;
		}

		// Reset so that only a handler on the root object that claims the press stops the fallback
		// below. With none, the main menu asks to quit and other scenes act as the return button.
		listener.EventReceived = false;
		this.transform.root.SendMessage("OnAndroidBackButton", listener, SendMessageOptions.DontRequireReceiver);
		if (listener.EventReceived) return;

		listener.EventReceived = true;
		if (Eagle.SceneSelector.IsMainMenu()) {
			AndroidBackListener.ApplicationQuitDialog();
		} else {
			this.OnPressReturnButton();
		}
	}
}
