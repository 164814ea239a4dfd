/*
 * Menu screen for the current dricon event. Start loads the header and chat, then Reload fetches
 * the current event and returns to the main menu if there is none. Otherwise, once the event image
 * has loaded, it polls UpdateAvailableInfo every half second for the ranking and play buttons,
 * reads the stored score, shows the next distance reward and closes the loading screen. When the
 * event reports time until its next period, Reload is scheduled again one second after it.
 */
using UnityEngine;
using System;
using Eagle;
using Eagle.UI;
using Solleren.Eagle.Network;

public class DriconEventHUD : UIBehaviour {
	#region Field
	[SerializeField]
	private UITexture eventImage;
	
	[SerializeField]
	private UILabel scoreCurrentLabel;
	[SerializeField]
	private UILabel scoreGoalLabel;
	
	[SerializeField]
	private GameObject playButton;
	[SerializeField]
	private GameObject rankingButton;
	
	[SerializeField]
	private GameObject rankingDialog;
	
	[SerializeField]
	private EventRewardItemView distanceRewardItemView;
	#endregion Field
	
	#region Controller
	private DRICON_EVENT_DATA currentEvent;
	
	private int currentScore;
	#endregion Controller
	
	#region Method
	private static readonly string updateInfoMethod = "UpdateAvailableInfo";
	
	private void Start () {
		Transform cam = transform.GetComponentInChildren<UICamera>().transform;
		LoadChildUI(cam, "UIs/HeaderUI/Header UI");
		LoadChildUI(cam, GuildChatUI.chatUIPath);
		
		this.Reload();
	}
	
	private void Reload() {
		// Cancelling first stops a scheduled Reload from stacking a second repeating poll on top
		// of the existing one.
		CancelInvoke(updateInfoMethod);
		currentEvent = DriconEventTable.CurrentEvent;
		if (currentEvent == null) {
			SceneSelector.CloseNowLoading();
			SceneSelector.LoadMainMenu();
			return;
		}
		
		ImageLoader.LoadImageToTexture(this.currentEvent.EventImage, eventImage, delegate {
			this.InvokeRepeating(updateInfoMethod, 0, 0.5f);
			this.LoadEventScore(delegate {
				SetDistanceReward();
				SceneSelector.CloseNowLoading();
				float time = currentEvent.GetNextPeriodSeconds();
				if (time > 0) {
					// For example, 30 seconds until the next period schedules Reload in 31
					// seconds.
					this.Invoke("Reload", time + 1);
				}
			});
		});
	}

	private void UpdateAvailableInfo() {
		rankingButton.SetActive(currentEvent.IsShowScore);
		playButton.SetActive(currentEvent.IsInSession);
	}
	
	private void SetDistanceReward() {
		DRICON_EVENT_DISTANCE_REWARD_DATA reward = DriconEventDistanceRewardTable.GetNextReward(currentEvent.code, currentScore);
		// With no next reward, the score labels and the reward view keep their previous content.
		if (reward == null) {
			return;
		}
		
		scoreCurrentLabel.text = currentScore + "y";
		scoreGoalLabel.text = reward.distance_yards + "y";
		distanceRewardItemView.SetReward(reward.master_reward_name, reward.distance_yards, currentScore);
	}
	#endregion Method

	#region Event
	private void OnPressReturnButton() {
		SceneSelector.LoadMainMenu();
	}

	private void OnPlayButton() {
		// Play always starts at hole stage 1, and the wind angle and velocity are drawn afresh
		// from the stage data on each press.
		int holeStage = 1;
		DRICON_EVENT_STAGE_DATA stage = DriconEventStageTable.GetStageData(currentEvent.code, holeStage);
		CharacterHoleInfo info = new CharacterHoleInfo() {
			CharacterId = WebAPIManager.GetInstance().CharacterInfo.Id,
			DriconEventCode = currentEvent.code,
			MasterHoleCode = stage.master_hole_code,
			WindAngle = stage.GetRandomWindAngle(),
			WindVelocity = stage.GetRandomWindVelocity()
		};
		SceneSelector.LoadDriconEventGolfCourse(info);
	}
	
	private void OnRankingButton() {
		rankingDialog.SetActive(true);
	}
	#endregion Event

	private void LoadEventScore(Action onComplete) {
		// Before the event has started, the stored score is not read, and currentScore keeps its
		// previous value, which starts at 0.
		if (!this.currentEvent.IsStarted) {
			if (onComplete != null) {
				onComplete();
			}
			return;
		}

		// The score is stored as a float under the character key and truncated to an int here.
		this.currentScore = (int) PlayerPrefsManager.GetFloat<PlayerPrefsManager.CharacterKey>(PlayerPrefsManager.CharacterKey.DriconScore);
		if (onComplete != null) {
			onComplete();
		}
	}
}
