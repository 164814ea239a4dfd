/*
 * Runs the daily login bonus. The static entry point first checks whether the date has changed. It
 * then asks the server for the total login days, plays an intro scenario on the first showing and
 * loads the bonus HUD. The HUD builds fourteen day cards, stamps the past days and then animates
 * today's stamp before showing the item panel. The completion callback is kept statically, so it
 * survives from the static call to the HUD instance and runs once, when the HUD closes or when
 * nothing needs to be shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Eagle;
using Eagle.UI;
using Solleren.IteratorTasks;
using Solleren.Eagle.Network;

public class LoginBonus : UIBehaviour
{
	#region SerializeFields
	
	[SerializeField] private GameObject	rewardCardPref;
	[SerializeField] private UIGrid		rewardRoot;
	[SerializeField] private GameObject	itemGetPanel;
	[SerializeField] private ScreenTouchPanel	touchPanel;
	#endregion
	
	#region Fields
	
	private DayRewardCard todayCard;

	public static readonly string SharedKeyTotalLoginDay = "TotalLoginDay";
	public static readonly string SharedKeylastLoginDate = "LastLoginDate";
	
	#endregion
	
	#region methods

	/// <summary>
	/// Shared between the static entry and the HUD instance. Only one pending callback is kept.
	/// </summary>
	private static Action next;
	
	static void OnComplete()
	{
		if (next != null) {
			next();
			// Cleared after the call, so a second OnComplete does nothing.
			next = null;
		}
	}
	
	public static void ShowLoginBonus(Action onComplete)
	{
		next = onComplete;
		
		var apiManager = WebAPIManager.GetInstance();
		var api = apiManager.WebAPI;
	  	var apiInterface = api.Interface;
		
		// 日付が変わってない場合は処理を飛ばす
		if(!DateChanged()) {
			OnComplete();
			return;
		}

		var loginBonusTask = apiInterface.LoginBonusAsync(apiManager.CharacterInfo.Id).OnComplete(
			t => {
				// Only a completed task moves on to show the bonus.
				if (!t.IsCompleted) {
					return;
				}
				
				// ArrangeLoginBonusCard reads this value back with an int cast.
				SharedObjectManager.Register(SharedKeyTotalLoginDay, t.Result.TotalLoginDays);
				
				// Zero login days means there is nothing to show, so the callback runs straight
				// away.
				if (t.Result.TotalLoginDays == 0) {
					OnComplete();
					return;
				}
				
				// 初回ログインでシナリオが見てない場合はシナリオ再生
				bool loginScenario = PlayerPrefsManager.GetBool(PlayerPrefsManager.UserKey.LoginBonusScenario);
				// The flag is saved before the scenario plays, so it is shown on one visit only.
				// Later visits open the HUD directly.
				if(loginScenario) {
					ShowLoginBonus();
				}
				else {
					PlayerPrefsManager.SetBool(PlayerPrefsManager.UserKey.LoginBonusScenario, true);
					Scenario.Play("LoginBonus_01", ShowLoginBonus);
				}
			});
		
		// The second argument runs the whole entry again with the same stored callback whenever
		// StartTask invokes it.
		api.StartTask(loginBonusTask, () => ShowLoginBonus(next));
	}
	
	static void ShowLoginBonus()
	{
	  	var ui2dCamera = Find2DUiCamera();
			LoadChildUIFromPath(ui2dCamera, "UIs/LoginBonusHUD/Login Bonus HUD");
	}
	
	/** 日付が変わっていたらtrue */
	public static bool DateChanged()
	{
		// ログインボーナス機能が使えない場合
		if(!EnabledFeatures.Instance.IsFeatureEnabled("LoginBonus")) {
			return false;
		}
		
		// チュートリアルが終わていない場合
		if(!TutorialManager.Instance.IsTutorialAchieved(TutorialStepID.GuideToTheHole3)) {
			return false;
		}
		
		System.DateTime now = System.DateTime.Now;
		string lastLoginDate = SharedObjectManager.Get(SharedKeylastLoginDate) as string;
		
		// The first check stores today's date and counts as a change.
		if(string.IsNullOrEmpty(lastLoginDate)) {
			SharedObjectManager.Register(SharedKeylastLoginDate, now.ToString("yyyy/MM/dd"));
			return true;
		}
		
		// Dates are compared as "yyyy/MM/dd" strings in local time, so any stored value from
		// another day counts as changed.
		if(lastLoginDate != now.ToString("yyyy/MM/dd")) {
			return true;
		}
		
		return false;
	}
	
	void Start()
	{
		this.touchPanel.gameObject.SetActive(true);
		
		ArrangeLoginBonusCard();
	}

	void ArrangeLoginBonusCard()
	{
		int totalLoginDays = (int)SharedObjectManager.Get(SharedKeyTotalLoginDay);
		
		// とりあえず全部作る
		for(int i = 1; i <= 14; i++) {
			var dayRewardCard = LoadChildUIFromPrefab(rewardRoot.transform, rewardCardPref).GetComponent<DayRewardCard>();
			var loginBonusData = MasterDataManager.Instance.Get<LoginBonusTable>().GetDay(i);
			
			dayRewardCard.SetInfo(loginBonusData);
			
			// すでに打った印を押す
			if(i < totalLoginDays) {
				dayRewardCard.Stamped();
			}
			
			// 今日の印
			if(i == totalLoginDays) {
				this.todayCard = dayRewardCard;
			}
		}
		
		this.rewardRoot.repositionNow = true;
		
		SceneSelector.CloseNowLoading();
		
		// The stamp animation starts after the grid has been asked to reposition and the loading
		// screen has closed.
		StartCoroutine(this.delayedStamped());
	}

	IEnumerator delayedStamped()
	{
		yield return new WaitForSeconds(0.1f);

		if(this.todayCard != null) {
			// Stamp is animated, unlike Stamped on the earlier cards. The one-second wait lets it
			// play before the item panel opens.
			this.todayCard.Stamp();
			yield return new WaitForSeconds(1);
			this.itemGetPanel.GetComponent<ItemGetPanel>().SetInfo(this.todayCard.loginBonusData);
			this.itemGetPanel.SetActive(true);
			this.touchPanel.onFirstTouchScreen += this.onTouchScreen;
		}
	}
	
	public void OnClose()
	{
		// The HUD is destroyed before the stored callback runs.
		Destroy(gameObject);
		OnComplete();
	}
	
	void onTouchScreen()
	{
		// Unsubscribes first, so only the first touch hides the panel and the touch blocker.
		this.touchPanel.onFirstTouchScreen -= this.onTouchScreen;
		this.itemGetPanel.SetActive(false);
		this.touchPanel.gameObject.SetActive(false);
	}
	
	public void OnAndroidBackButton(AndroidBackListener listener)
	{
		// Marks the back event as handled before closing.
		listener.EventReceived = true;
		this.OnClose();
	}
	
	#endregion
}
