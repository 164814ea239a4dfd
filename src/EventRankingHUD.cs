/*
 * Shows the current event's member ranking. Start leaves for the main menu when no event is
 * current or it has not started. Otherwise it loads the header and chat UI and fetches rankings
 * for the event's first point type. When the request finishes, UpdateMemberListTable adds one
 * EventMemberLabel row per ranked character, highest score first, and the loading screen closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using Eagle.UI;

public class EventRankingHUD : UIBehaviour
{
    [SerializeField]
    private GameObject memberLabelPrefab;
    [SerializeField]
    private UITable memberListTable;

    private EVENT_DATA currentEvent;
    private TOURNAMENT_POINT_TYPE pointType;

    private List<EventScoreInfo> scoreInfoList;

    void Start()
    {
        currentEvent = EventTable.CurrentEvent;

        if (currentEvent == null || !currentEvent.IsStarted)
        {
            // イベントが終了しているのにここに来ている場合は
            SceneSelector.CloseNowLoading();
            SceneSelector.LoadMainMenu();
            return;
        }

        var pointTypes = EventRewardTable.GetPointTypeList(currentEvent.code);
        // Only the first point type is used. An empty list makes this index throw.
        pointType = pointTypes[0];

        var uiCameraCandidate = transform.GetComponentInChildren<UICamera>().transform;
        LoadChildUI(uiCameraCandidate, "UIs/HeaderUI/Header UI");
        LoadChildUI(uiCameraCandidate, GuildChatUI.chatUIPath);

        SetEventMemberLabel(() =>
        {
            UpdateMemberListTable();
            SceneSelector.CloseNowLoading();
        });
    }

    void OnPressReturnButton()
    {
        SceneSelector.LoadEvent();
    }

    void UpdateMemberListTable()
    {
        // Still null when the request did not complete, so no rows are built.
        if (scoreInfoList == null) return;

        var memberScoreList = new List<EventMemberLabel.MemberLabelInfo>();

        foreach (var record in scoreInfoList)
        {
            // CharacterId == 0 なら団体集計に使われたデータなのでリストにいれない
            if (record.CharacterId == 0)
                continue;

            memberScoreList.Add(new EventMemberLabel.MemberLabelInfo()
            {
                characterId = record.CharacterId,
                name = record.Name,
                score = record.Value
            });
        }

        // Sorts by descending score through subtraction; for example, scores 120 and 80 compare as
        // -40, so 120 comes first. List.Sort is not stable, so members with equal scores may
        // appear in any order.
        memberScoreList.Sort( delegate(EventMemberLabel.MemberLabelInfo x, EventMemberLabel.MemberLabelInfo y) {return y.score - x.score;} );

        // Tied scores share a rank, and the next different score takes its position number; for
        // example, scores 90, 90, 70 get ranks 1, 1, 3.
        int rank = 1;
        for (int i = 0; i < memberScoreList.Count; i++)
        {
            var memberScore = memberScoreList[i];
            if (i > 0)
            {
                var prev = memberScoreList[i-1];
                // スコアが同じだったら、同順位
                if (prev.score != memberScore.score)
                {
                    rank = i + 1;
                }
            }
            // Parity uses the zero-based index, so the first row counts as even.
            bool isEven = i % 2 == 0;
            bool isLast = (i + 1) == memberScoreList.Count;

            // Each row is instantiated as a new child of the table, and repositionNow below makes
            // the table lay the rows out.
            var memberLabel = NGUITools.AddChild(memberListTable.gameObject, memberLabelPrefab).GetComponent<EventMemberLabel>();
            memberLabel.SetInfo(memberScore, rank, isEven, isLast);
        }

        memberListTable.repositionNow = true;
    }

    void SetEventMemberLabel(Action onComplete)
    {
        var manager = WebAPIManager.GetInstance();
        var webAPI = manager.WebAPI;
        var api = webAPI.Interface;
        var characterId = manager.CharacterInfo.Id;

        var rankingTask = api
            .ListTournamentRankingsAsync(characterId, currentEvent.code, (int)pointType)
            .OnComplete(t =>
            {
                if (!t.IsCompleted) return;

                scoreInfoList = t.Result.Rankings;
            });

        // onComplete is attached to the outer task. The retry callback calls SetEventMemberLabel
        // again, which builds a fresh request.
        webAPI.StartTask(rankingTask.OnComplete(t =>
        {
            if (onComplete != null) onComplete();
        }), () =>
        {
            // リトライして最後の処理が完了してなかった場合はここにくる
            SetEventMemberLabel(onComplete);
        }, retryForever: true);
    }
}
