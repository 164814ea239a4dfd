using System;
using Eagle;
using Eagle.UI;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using UnityEngine;

/// <summary>
/// The team event's screen: loads the scores of the event going on, shares them so that a
/// single-play result can tell what was gained, and shows them in its views and the countdown.
/// </summary>
public class TeamEventHUD : UIBehaviour
{
	[SerializeField] TeamEventIndividualInfoView individualInfoView = null;
	[SerializeField] TeamEventSectionInfoView sectionInfoView = null;
	[SerializeField] TeamEventTeamInfoView teamInfoView = null;
	[SerializeField] TeamEventCountDownTimer countDownTimer = null;

	public TEAM_EVENT_DATA CurrentEvent { get; private set; }
	public TeamEventIndividualScoreInfo IndividualScore { get; private set; }
	public TeamEventTeamScoreInfo TeamScore { get; private set; }
	public RankingEntityInfo TeamRank { get; private set; }

	void Awake()
	{
		var t = transform.Find("2D UI Objects").GetComponentInChildren<UICamera>().transform;
		LoadChildUI(t, "UIs/HeaderUI/Header UI");
		LoadChildUI(t, GuildChatUI.chatUIPath);
	}

	void Start()
	{
		CurrentEvent = TeamEventTable.CurrentEvent;
		// The event may have ended on the way here.
		if (CurrentEvent == null)
		{
			SceneSelector.CloseNowLoading();
			SceneSelector.LoadMainMenu();
			return;
		}
		LoadInfo();
	}

	void LoadInfo()
	{
		var manager = WebAPIManager.GetInstance();
		var task = manager.WebAPI.Interface.GetTeamEventInfoAsync(manager.CharacterInfo.Id, CurrentEvent.code)
			.OnComplete(t =>
			{
				if (!t.IsCompleted)
				{
					return;
				}
				IndividualScore = t.Result.IndividualScore;
				TeamScore = t.Result.TeamScore;
				TeamRank = t.Result.TeamRank;
				ShareScores(t.Result);

				individualInfoView.UpdateInfo();
				sectionInfoView.UpdateInfo();
				teamInfoView.UpdateInfo();
				countDownTimer.SetTimer(DateTime.Parse(TeamScore.ComboEndAt));
				SceneSelector.CloseNowLoading();
			});
		manager.WebAPI.StartTask(task, LoadInfo);
	}

	/// <summary>Shares the scores as those before a hole, against which its result tells what was gained.</summary>
	public static void ShareScores(GetTeamEventInfoResponse info)
	{
		SharedObjectManager.Register(TeamEventTeamScoreInfo.SharedObjectKey, info.TeamScore);
		SharedObjectManager.Register(TeamEventIndividualScoreInfo.SharedObjectKey, info.IndividualScore);
		SharedObjectManager.Register(TeamEventTeamScoreInfo.SharedObjectTimeKey, DateTime.Now.ToString());
	}

	void OnPressReturnButton()
	{
		SceneSelector.LoadMainMenu();
	}
}
