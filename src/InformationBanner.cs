/*
 * Runs a looping carousel of information banners through three slots holding the previous, current
 * and next entries of a list. When the centre slot's position tween finishes, the index moves
 * forward, all three slots are refilled and the tweens restart. A manual drag stops the tweens,
 * and when the panel snaps to a side slot, the index moves one step that way. Dots show the
 * current index and arrows appear only when there is more than one banner. The whole object is
 * disabled when the feature is off or there is no data.
 */
using UnityEngine;
using System.Collections.Generic;
using Eagle;

public class InformationBanner : MonoBehaviour
{
	[SerializeField] UIDraggablePanel bannerPanel;
	[SerializeField] GameObject bannerObjectLeft;
	[SerializeField] GameObject bannerObjectCenter;
	[SerializeField] GameObject bannerObjectRight;
	[SerializeField] UIGrid dotsGrid;
	[SerializeField] GameObject arrowLeft;
	[SerializeField] GameObject arrowRight;
	
	readonly string dotOff = "Dot off";
	readonly string dotOn = "Dot on";
	
	// common
	UICenterOnChild centerOnChild;
	List<INFORMATION_BANNER_DATA> bannerDataList;
	int currentDataIndex;
	
	// banners
	class BannerContents
	{
		public UITexture imageTexture;
		public TweenPosition tweenPosition;
		public JumpScene jumpScene;
		public GoogleAnalyticsTrigger analytics;
	}
	
	BannerContents bannerLeft;
	BannerContents bannerCenter;
	BannerContents bannerRight;
	List<UITweener> bannerTweener;
	
	List<UISprite> dotSprite;
	
	INFORMATION_BANNER_DATA.BannerType bannerType;
	
	/// <summary>
	/// Wraps past the end: with 3 banners, index 2 gives 0.
	/// </summary>
	int nextDataIndex
	{
		get { return (currentDataIndex + 1) % bannerDataList.Count; }
	}
	
	int prevDataIndex
	{
		// Adding Count keeps the result non-negative: with 3 banners, index 0 gives 2.
		get { return (currentDataIndex - 1 + bannerDataList.Count) % bannerDataList.Count; }
	}
	
	void Start()
	{
		// The main menu gets Home banners and any other scene gets TradeShop banners, so the type
		// must be set before the list is built.
		bannerType = Eagle.SceneSelector.IsMainMenu() ?
			INFORMATION_BANNER_DATA.BannerType.Home : INFORMATION_BANNER_DATA.BannerType.TradeShop;
		bannerDataList = GetInformationBannerDataList();
		currentDataIndex = 0;
		
		var isDisabledFeature = !TutorialManager.Instance.IsTutorialAchieved(TutorialStepID.GuideToTheHole3) ||
			EnabledFeatures.Instance.IsFeatureEnabled("DisableHomeBanner");
		
		// ゲーム機能が使えない OR 1つもデータが見つからなかった
		if (isDisabledFeature || bannerDataList.Count == 0) {
			gameObject.SetActive(false);
			return;
		}
		
		SetupBanner();
		SetupDots();
		SetupArrows();
		
		UpdateInformation();
	}
	
	List<INFORMATION_BANNER_DATA> GetInformationBannerDataList()
	{
		var dataList = new List<INFORMATION_BANNER_DATA>();
		
		var type = INFORMATION_BANNER_DATA.BannerType.Home;
		// Home lists event banners first, in the order Event, TeamEvent, Nightmare, so index 0 is
		// the first running event.
		if (bannerType == type)
		{
			if(EventTable.IsEventExists) {
				var data = CreateBannerData(type, EventTable.CurrentEvent.EventBanner, "Event");
				dataList.Add(data);
			}
			
			if(TeamEventTable.IsEventExists) {
				var data = CreateBannerData(type, TeamEventTable.CurrentEvent.EventBanner, "TeamEvent");
				dataList.Add(data);
			}
			
			if (NightmareEventTable.IsEventExists)
			{
				var data = CreateBannerData(type, NightmareEventTable.CurrentEvent.EventBanner, "Nightmare");
				dataList.Add(data);
			}
		}
		
		// masterのbannerデータ
		var masterBannerData = MasterDataManager.Instance.Get<InformationBannerTable>().GetByType(bannerType);
		foreach(var data in masterBannerData) {
			// トライアルイベント開催していない時はスルー
			if(data.sceneName == "TrialEvent" && TrialEventTable.CurrentEvent == null) {
				continue;
			}
			
			dataList.Add(data);
		}
		
		return dataList;
	}
	
	public INFORMATION_BANNER_DATA
		CreateBannerData(INFORMATION_BANNER_DATA.BannerType type, string image, string scene)
	{
		return new INFORMATION_BANNER_DATA {
			bannerType = type,
			imageName = image,
			sceneName = scene
		};
	}
	
	void SetupBanner()
	{
		// コンポーネント集めて回る
		bannerLeft = GetBannerContents(bannerObjectLeft);
		bannerCenter = GetBannerContents(bannerObjectCenter);
		bannerRight = GetBannerContents(bannerObjectRight);
		
		// 回る用に値を繰り回してあげる
		bannerTweener = new List<UITweener>() {
			bannerLeft.tweenPosition,
			bannerCenter.tweenPosition,
			bannerRight.tweenPosition
		};
		
		// バナーが1個しかなかったら一番前に出しっぱしにしておく
		if (bannerDataList.Count == 1) {
			// 回らないように一応tweener止めておく
			StopTweenPosition();
			bannerObjectLeft.SetActive(false);
			bannerObjectRight.SetActive(false);
		}
		else {
			bannerCenter.tweenPosition.onFinished += OnTweenFinished;
		}
		
		// Hooked whatever the banner count is, so a drag still refreshes the contents.
		centerOnChild = bannerPanel.GetComponentInChildren<UICenterOnChild>();
		centerOnChild.onFinished += OnCenterFinished;
	}
	
	void StopTweenPosition()
	{
		bannerTweener.ForEach(t => t.enabled = false);
	}
	
	void ResetTweenPosition()
	{
		bannerTweener.ForEach(delegate(UITweener t) {
			// Reset returns each tween to its start and Play(true) runs it forward again.
			t.Reset();
			t.Play(true);
		});
	}
	
	void OnTweenFinished(UITweener tween)
	{
		currentDataIndex = this.nextDataIndex;
		UpdateInformation();
		ResetTweenPosition();
	}
	
	///<summary>手動でスクロールバナーしたときだけ</summary>
	void OnPress(bool isDown)
	{
		// Any press stops the automatic rotation. OnCenterFinished restarts it.
		StopTweenPosition(); // レイアウトされてからTween終了したらだめ...
	}
	
	void UpdateInformation()
	{
		UpdateBanner();
		UpdateDots();
	}
	
	void OnCenterFinished()
	{
		// Snapping to the left slot means the user moved back one banner, and the right slot means
		// forward one. The centre slot leaves the index unchanged.
		if (centerOnChild.centeredObject == bannerObjectLeft) {
			currentDataIndex = this.prevDataIndex;
		}
		else if (centerOnChild.centeredObject == bannerObjectRight) {
			currentDataIndex = this.nextDataIndex;
		}
		
		// The panel goes back to the centre slot, and the refill puts the chosen banner's contents
		// there.
		bannerPanel.ResetPosition();
		UpdateInformation();
		// A lone banner stays in front, its tweens stopped.
		if (bannerDataList.Count > 1) {
			ResetTweenPosition();
		}
	}
	
	void UpdateBanner()
	{
		// With a single banner, all three indices are 0, so every slot shows the same entry.
		SetInformation(bannerLeft, bannerDataList[this.prevDataIndex]);
		SetInformation(bannerCenter, bannerDataList[currentDataIndex]);
		SetInformation(bannerRight, bannerDataList[this.nextDataIndex]);
	}
	
	void SetInformation(BannerContents banner, INFORMATION_BANNER_DATA data)
	{
		if (bannerType == INFORMATION_BANNER_DATA.BannerType.Home) {
			// Home and TradeShop images are loaded by different ImageLoader calls.
			ImageLoader.LoadBannerImage(data.imageName, banner.imageTexture);
		}
		else {
			ImageLoader.LoadTradeShopBannerImage(data.imageName, banner.imageTexture);
		}
		banner.jumpScene.SetSceneName(data.sceneName);
		banner.analytics.Category = "Banner";
		banner.analytics.Action = data.sceneName;
		banner.analytics.Label = data.imageName;
	}
	
	BannerContents GetBannerContents(GameObject bannerObject)
	{
		return new BannerContents {
			imageTexture = bannerObject.GetComponentInChildren<UITexture>(),
			tweenPosition = bannerObject.GetComponentInChildren<TweenPosition>(),
			jumpScene = bannerObject.GetComponentInChildren<JumpScene>(),
			analytics = bannerObject.AddComponent<GoogleAnalyticsTrigger>()
		};
	}
	
	void SetupDots()
	{
		dotSprite = new List<UISprite>();
		
		// 1個しかなかったら表示しない
		if (bannerDataList.Count <= 1) {
			dotsGrid.gameObject.SetActive(false);
			return;
		}
		
		var dotsTransform = dotsGrid.transform;
		var dotCount = dotsTransform.childCount;
		
		// バナー分だけ表示してあげて
		for (int i = 0; i < dotCount; i++) {
			var dotTransform = dotsTransform.GetChild(i);
			
			// Dots past the banner count are hidden. If there are more banners than dots, the
			// extra banners get no dot.
			if (i >= bannerDataList.Count) {
				dotTransform.gameObject.SetActive(false);
				continue;
			}
			
			dotSprite.Add(dotTransform.GetComponent<UISprite>());
		}
		
		// 足りない分は中央配置してあげる
		var forwardCount = dotCount - dotSprite.Count;
		var removePosition = dotsGrid.transform.localPosition;
		// Shifts the grid by half a cell per hidden dot to centre the visible ones: with 5 dots
		// and 3 banners, it moves right by one cellWidth.
		removePosition.x += dotsGrid.cellWidth / 2f * forwardCount;
		dotsGrid.transform.localPosition = removePosition;
		
		dotsGrid.repositionNow = true;
	}
	
	void UpdateDots()
	{
		for (int i = 0; i < dotSprite.Count; i++) {
			// Dot i is lit when it matches the current index.
			dotSprite[i].spriteName = this.currentDataIndex == i ? dotOn : dotOff;
		}
	}
	
	void SetupArrows()
	{
		var activeArrow = bannerDataList.Count > 1;
		
		arrowLeft.SetActive(activeArrow);
		arrowRight.SetActive(activeArrow);
	}
}
