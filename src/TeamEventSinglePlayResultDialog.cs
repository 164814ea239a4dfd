/*
 * Shows the team event result after a single play as a short sequence of pages: score, then a
 * personal point reward, then a team point reward, then close. SetInfo captures the cached scores
 * as the "before" values, and ReloadInfo fetches and caches the new "after" values. Each reward
 * page picks rewards whose threshold lies between the two. The next field holds the following
 * step, so the OK, Next and Notify buttons all advance by calling it, and steps without a reward
 * forward at once; onFinish runs on Close.
 */
using System;
using System.Linq;
using UnityEngine;
using Solleren.IteratorTasks;
using Solleren.Eagle.Network;
using Eagle;

public class TeamEventSinglePlayResultDialog : MonoBehaviour {

	[SerializeField]
	private GameObject scoreRoot;

	[SerializeField]
	private GameObject rewardRoot;

	[SerializeField]
	private GameObject ppReward;
	[SerializeField]
	private GameObject tepReward;
	
	[SerializeField]
	private UILabel totalPp;

	[SerializeField]
	private UILabel totalTep;

    [SerializeField]
    private TeamEventCountDownTimer timer;

	[SerializeField]
	private UILabel rewardLabel;

	private TeamEventTeamScoreInfo beforeTeamScore;
	private TeamEventTeamScoreInfo afterTeamScore;
	private TeamEventIndividualScoreInfo beforeIndividualScore;
	private TeamEventIndividualScoreInfo afterIndividualScore;

	private int gotPp;
	private int gotTep;
		
	private Action onFinish;
	private Action next;

	public void SetInfo(Action onFinish, int gotPp, int gotTep)
	{
		// These reads must come before ReloadInfo, which registers the fresh scores under the same
		// keys.
		beforeTeamScore = SharedObjectManager.Get(TeamEventTeamScoreInfo.SharedObjectKey) as TeamEventTeamScoreInfo;
		beforeIndividualScore = SharedObjectManager.Get(TeamEventIndividualScoreInfo.SharedObjectKey) as TeamEventIndividualScoreInfo;

		this.onFinish = onFinish;
		this.gotPp = gotPp;
		this.gotTep = gotTep;

		ReloadInfo();
	}

	private void ReloadInfo()
	{
		var manager = WebAPIManager.GetInstance();
		var task = manager.WebAPI.Interface.GetTeamEventInfoAsync(manager.CharacterInfo.Id, TeamEventTable.CurrentEvent.code)
				.OnComplete((t) => {
					if (t.IsCompleted) {
						afterTeamScore = t.Result.TeamScore;
						afterIndividualScore = t.Result.IndividualScore;

						// Storing the scores and the fetch time means a later SetInfo reads these
						// as its before values.
						SharedObjectManager.Register(TeamEventTeamScoreInfo.SharedObjectKey, afterTeamScore);
						SharedObjectManager.Register(TeamEventIndividualScoreInfo.SharedObjectKey, afterIndividualScore);
						SharedObjectManager.Register(TeamEventTeamScoreInfo.SharedObjectTimeKey, DateTime.Now.ToString());

						ShowScore();
					}
				});

		manager.WebAPI.StartTask(task, ReloadInfo);
	}

	public void ShowScore()
	{
		scoreRoot.SetActive(true);
		rewardRoot.SetActive(false);
		next = ShowPpReward;

		// ComboEndAt is parsed with DateTime.Parse, so it must be a parsable date string.
		timer.SetTimer(DateTime.Parse(afterTeamScore.ComboEndAt));
		totalPp.text = gotPp.ToString();
		totalTep.text = gotTep.ToString();
	}

	public void OnScoreOK()
	{
		next();
	}

	public void OnNotify()
	{
		SubmitChatMessage(TextManager.GetString("TEAM_EVENT_USER_FEED"), next);
	}

	public void ShowPpReward()
	{
		next = ShowTepReward;

		int afterPp = afterIndividualScore.TotalPp;
		int beforePp = beforeIndividualScore.TotalPp;

		// A reward matches when its threshold is newly crossed. With beforePp 90 and afterPp 130,
		// thresholds 100 and 120 match while 90 and 140 do not, and only the first match is shown.
		var rewards = TeamEventTable.CurrentEvent.Rewards.Where(
						r => r.targetType == 1 &&
						     beforePp < r.targetValue && r.targetValue <= afterPp);
		
		// No crossed threshold skips straight to ShowTepReward, which was just placed in next.
		if(rewards.Count() == 0){
			next();
			return;
		}

		scoreRoot.SetActive(false);
		rewardRoot.SetActive(true);
		ppReward.SetActive(true);
		tepReward.SetActive(false);

		var data = rewards.First();
		// With amount 3 the shown name is "3" joined to the item name without a space; an amount
		// of 1 shows the item name alone.
		var rewardName = data.GetRewardData().amount > 1? 
							string.Format("{0}{1}", data.GetRewardData().amount, data.GetRewardData().GetItemData().name) :
							data.GetRewardData().GetItemData().name;

		rewardLabel.text = TextManager.Format("SINGLE_PLAY_RESULT_TEAM_EVENT_PP_REWARD", data.targetValue, rewardName);
	}
	
	/// <summary>
	/// Works like ShowPpReward but uses type 2 rewards and team totals; when none match it closes
	/// at once.
	/// </summary>
	public void ShowTepReward()
	{
		next = Close;
		int afterTep = afterTeamScore.TotalTep;
		int beforeTep = beforeTeamScore.TotalTep;

		var rewards = TeamEventTable.CurrentEvent.Rewards.Where(
			r => r.targetType == 2 &&
			     beforeTep < r.targetValue && r.targetValue <= afterTep);

		if(rewards.Count() == 0){
			next();
			return;
		}

		scoreRoot.SetActive(false);
		rewardRoot.SetActive(true);
		ppReward.SetActive(false);
		tepReward.SetActive(true);

		var data = rewards.First();
		var rewardName = data.GetRewardData().amount > 1? 
			string.Format("{0}{1}", data.GetRewardData().amount, data.GetRewardData().GetItemData().name) :
				data.GetRewardData().GetItemData().name;

		rewardLabel.text = TextManager.Format("SINGLE_PLAY_RESULT_TEAM_EVENT_TEP_REWARD", data.targetValue, rewardName);
	}

	public void OnNext()
	{
		next();
	}

	public void Close ()
	{
		// Unity's Destroy takes effect at the end of the frame, so onFinish on the next line still
		// runs.
		Destroy(gameObject);
		onFinish();
	}

	/// <summary>
	/// Posts the message to the character's guild chat and calls next only after success; with no
	/// guild it logs a warning and returns without calling next.
	/// </summary>
	public void SubmitChatMessage(string message, Action next)
	{
		var manager = WebAPIManager.GetInstance();

		if (!manager.CharacterInfo.GuildId.HasValue) 
		{
			Debug.LogWarning("[GUILD CHAT] Character does not belong to any guild. No chat will be displayed");
			return;
		}

		var task = manager.WebAPI.Interface.CreateGuildMessageAsync(
			                                    manager.CharacterInfo.GuildId.Value,
			                                    manager.CharacterInfo.Id,
			                                    message
		                                    ).OnComplete((t) => {
			if (t.IsCompleted) {
				next();	
			}
		});

		manager.WebAPI.StartTask(task, () => SubmitChatMessage(message, next));
	}
}
