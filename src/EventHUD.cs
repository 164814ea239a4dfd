/*
 * Drives the event screen. Start loads the header and chat UI, then calls Reload. Reload takes the
 * current event, loads its image, starts a half-second poll of button visibility, fetches score
 * and rank from the server, and fills the score, reward and ranking-reward views. Before the
 * loading screen closes, Reload schedules itself again just after the event's next period
 * boundary, so the screen refreshes when the event phase changes. When no event is current it
 * returns to the main menu instead.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Solleren.Eagle.Network;
using Eagle.UI;

public class EventHUD : UIBehaviour
{
    [SerializeField]
    private GameObject noticeWebPanelPrefab;
    [SerializeField]
    private UITexture eventImage;
    [SerializeField]
    private UILabel scoreCurrentLabel;
    [SerializeField]
    private UILabel myRankLabel;
    [SerializeField]
    private UILabel scoreGoalLabel;
    [SerializeField]
    private GameObject battleStartButton;
    [SerializeField]
    private GameObject teamRankingButton;
    [SerializeField]
    private GameObject noRankObject;
    [SerializeField]
    private GameObject rankObject;
    [SerializeField]
    private List<EventRewardItemView> eventRewardItemViews = new List<EventRewardItemView>();
    [SerializeField]
    private EventRewardItemView eventRewardItemView;
    EVENT_DATA currentEvent;

    /// <summary>
    /// scoreInfo, teamScoreValue and myRankInfo are filled by SetEventScore's server callbacks.
    /// They stay null when the event has not started or a call did not complete.
    /// </summary>
    EventScoreInfo scoreInfo;
    int? teamScoreValue;
    TOURNAMENT_POINT_TYPE pointType;
    bool hasTeamCompetitionReward;

    RankingEntityInfo myRankInfo;

    /// <summary>
    /// 0 means no rank is known. The score label and the ranking reward both treat 0 as unranked.
    /// </summary>
    int myRank { get { return myRankInfo != null ? myRankInfo.Rank : 0; } }

    /// <summary>
    /// Kept as a string because InvokeRepeating and CancelInvoke find the method by name. Renaming
    /// UpdateAvailableInfo without changing this stops the polling.
    /// </summary>
    private static readonly string updateInfoMethod = "UpdateAvailableInfo";

    void Start()
    {
        var uiCameraCandidate = transform.GetComponentInChildren<UICamera>().transform;
        LoadChildUI(uiCameraCandidate, "UIs/HeaderUI/Header UI");
        LoadChildUI(uiCameraCandidate, GuildChatUI.chatUIPath);
        Reload();
    }

    void Reload()
    {
        scoreInfo = null;
        teamScoreValue = null;
        myRankInfo = null;

        // Stops the poll started by an earlier Reload, so repeated reloads do not stack repeating
        // invokes.
        CancelInvoke(updateInfoMethod);

        currentEvent = EventTable.CurrentEvent;

        if (currentEvent == null)
        {
            // イベントが終了しているのにここに来ている場合は
            SceneSelector.CloseNowLoading();
            SceneSelector.LoadMainMenu();
            return;
        }

        var pointTypes = EventRewardTable.GetPointTypeList(currentEvent.code);
        // Only the first point type is used. The list must have at least one entry, or this index
        // throws.
        pointType = pointTypes[0];
        hasTeamCompetitionReward = EventRewardTable.HasTeamCompetitionType(currentEvent.code);

        ImageLoader.LoadImageToTexture(currentEvent.EventImage, eventImage, () =>
        {
            // Polling starts only after the image has loaded, first right away and then every 0.5
            // seconds.
            InvokeRepeating(updateInfoMethod, 0f, 0.5f);

            SetEventScore(() =>
            {
                SetScoreCountLabel();
                SetEventRewardItems();
                SetEventRankingRewardItem();
                SceneSelector.CloseNowLoading();

                // For example, 3600 seconds to the next period schedules Reload in 3601 seconds.
                // Zero or negative schedules nothing.
                float waitSecond = currentEvent.GetNextPeriodSeconds();
                if (waitSecond > 0f)
                {
                    Invoke("Reload", waitSecond + 1f);
                }
            });
        });
    }

    /// <summary>
    /// Individual rewards are measured by the player's own record and team rewards by the team
    /// points. Missing data counts as 0.
    /// </summary>
    int GetCurrentScore(COMPETITION_TYPE type)
    {
        if (type == COMPETITION_TYPE.INDIVIDUAL && scoreInfo != null)
        {
            return scoreInfo.Value;
        }
        else if (type == COMPETITION_TYPE.TEAM && teamScoreValue != null)
        {
            return teamScoreValue.Value;
        }
        return 0;
    }

    void SetEventRewardItems()
    {
        // Rewards sorted by ascending point_value fill the views in order. Rewards beyond the view
        // count are not shown. Null views, and views beyond the reward count, are left unchanged.
        var rewards = EventRewardTable
            .GetEventRewards(currentEvent.code, pointType)
            .OrderBy(r => r.point_value)
            .ToList();

        for (int i = 0; i < eventRewardItemViews.Count; i++)
        {
            var rewardItemView = eventRewardItemViews[i];
            if (rewardItemView == null || i >= rewards.Count)
                continue;

            var reward = rewards[i];
            var score = GetCurrentScore(reward.competition_type);
            rewardItemView.SetReward(reward.master_reward_name, reward.point_value, score);
        }
    }

    void UpdateAvailableInfo()
    {
        teamRankingButton.SetActive(hasTeamCompetitionReward && currentEvent.IsShowScore);
        battleStartButton.SetActive(currentEvent.IsInSession);
    }
    
    void SetScoreCountLabel()
    {
        // The dashes stay when the event has no last reward. The current score shows only while
        // IsShowScore holds, and the rank only when it is above 0.
        scoreCurrentLabel.text = "－";
        scoreGoalLabel.text = "－";
        myRankLabel.text = "－";

        var reward = EventRewardTable.GetLastReward(currentEvent.code, pointType);
        if (reward == null) return;

        scoreGoalLabel.text = reward.point_value.ToString();
        if (currentEvent.IsShowScore)
        {
            scoreCurrentLabel.text = GetCurrentScore(reward.competition_type).ToString();

            if (myRank > 0)
            {
                myRankLabel.text = myRank.ToString();
            }
        }
    }

    void SetEventRankingRewardItem()
    {
        // ランキング集計対象外なら非表示
        var reward = currentEvent.RankingRewards.Where(r => r.lowerRank >= myRank && myRank >= r.upperRank).FirstOrDefault();
        if (myRank == 0 || reward == null)
        {
            noRankObject.SetActive(true);
            rankObject.SetActive(false);
            return;
        }

        // ランキング集計対象なら報酬を見せる
        noRankObject.SetActive(false);
        rankObject.SetActive(true);
        eventRewardItemView.SetReward(reward.masterRewardName);
    }

    private void LoadReplayCourseSelect()
    {
        SceneSelector.LoadReplayHoleSetSelect();
    }

    void OnPressReturnButton()
    {
        SceneSelector.LoadMainMenu();
    }

    void OnDetailButton()
    {
        Transform uiCameraTransform = Find2DUiCamera();
        // The web panel is created under the 2D UI camera and is set up with that camera's Camera
        // component.
        NoticeWebPanel noticeWebPanel = LoadChildUIFromPrefab(uiCameraTransform, noticeWebPanelPrefab).GetComponent<NoticeWebPanel>();

        noticeWebPanel.SetupWebView(uiCameraTransform.GetComponent<Camera>(), false);
        noticeWebPanel.LoadURL(UrlManager.GetWebViewUrl("EVENT"));
    }

    void OnTeamRankingButton()
    {
        SceneSelector.LoadEventRankingScene();
    }

    void OnCloseButton()
    {
        gameObject.SetActive(false);
    }

    void SetEventScore(Action onComplete)
    {
        // Before the event starts, no request is sent and onComplete runs at once, with the score
        // and rank left empty.
        if (!currentEvent.IsStarted)
        {
            if (onComplete != null) onComplete();
            return;
        }

        var manager = WebAPIManager.GetInstance();
        var webAPI = manager.WebAPI;
        var api = webAPI.Interface;
        var characterId = manager.CharacterInfo.Id;

        var rankingTask = api
            .ListTournamentRankingsAsync(characterId, currentEvent.code, (int)pointType)
            .OnComplete(t =>
            {
                if (!t.IsCompleted) return;

                // The player's record for the active point type, or null if none matches.
                scoreInfo = t.Result.MyRecords.FirstOrDefault(record => record.PointType == (int)pointType);
                teamScoreValue = t.Result.Points;
            });

        var rankInfoTask = api.ListRankingAsync(manager.CharacterInfo.Id, 7, 2, 0)
            .OnComplete(t =>
            {
                if (!t.IsCompleted) return;

                myRankInfo = t.Result.MyRank;
            });

        // 順次実行しているのは、同時に叩くとツアー終了後SQLエラーが発生するから
        webAPI.StartTask(rankingTask.ContinueWithTask(() => rankInfoTask).OnComplete(t =>
        {
            if (onComplete != null) onComplete();
        }), () =>
        {
            // リトライして最後の処理が完了してなかった場合はここにくる
            SetEventScore(onComplete);
        }, retryForever: true);
    }
}
