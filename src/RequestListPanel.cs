/*
 * Lists pending join requests for a guild as RequestCard items, loaded only for the master or
 * submaster of that guild. SetupRequestPanel fetches the requests, updates the count label and
 * list button, and rebuilds the cards. After acting, cards call OnChangedRequestState, which
 * repeats that fetch and refreshes the member list in TeamInformationPanel.
 */
using System.Collections.Generic;
using Solleren.IteratorTasks;
using UnityEngine;
using Solleren.Eagle.Network;

public class RequestListPanel : MonoBehaviour
{
    [SerializeField]
    UITable table;
    [SerializeField]
    UIDraggablePanel draggablePanel;
    [SerializeField]
    GameObject requestPrefab;
    [SerializeField]
    UILabel requestNumLabel;
    [SerializeField]
    GameObject requestListButton;
    [SerializeField]
    TeamInformationPanel teamInformationPanel;

    /// <summary>
    /// Must be set before SetupRequestPanel; requests are loaded only when it equals the
    /// character's own GuildId.
    /// </summary>
    public int CurrentGuildId;
    List<GuildRequestInfo> GuildRequests;
    
    void Start()
    {
        CreateCards();
    }

    public void CreateCards()
    {
        foreach (Transform child in table.children)
        {
            if (child != null)
            {
                // Destroy is deferred, but NGUITools.Destroy takes the card off the table first, so
                // Reposition in this same call lays out only the new cards.
                NGUITools.Destroy(child.gameObject);
            }
        }

        foreach (var r in GuildRequests)
        {
            var go = NGUITools.AddChild(table.gameObject, requestPrefab);
            var member = go.GetComponent<TeamMember>();
            member.SetCharacter(r.CharacterInfo);
            var card = go.GetComponent<RequestCard>();
            card.RequestListPanel = this;
            card.GuildRequest = r;
        }

        table.Reposition();
    }

    public void SetupRequestPanel()
    {
        var manager = WebAPIManager.GetInstance();
        // GuildId.Value throws if the character has no guild, so callers need one set; any
        // membership type other than master or submaster returns without a request.
        var isMember = CurrentGuildId == manager.CharacterInfo.GuildId.Value && (manager.CharacterInfo.GuildMembershipType == (int)GUILD_MEMBERSHIP_TYPE.SUBMASTER ||
                                                                                 manager.CharacterInfo.GuildMembershipType == (int)GUILD_MEMBERSHIP_TYPE.MASTER);

        if (!isMember)
            return;

        var task = manager.WebAPI.Interface.ListGuildRequestsAsync(manager.CharacterInfo.GuildId.Value, manager.UserInfo.SelectedCharacterId)
            .OnComplete((t) => {
                // A null list is ignored and keeps the previous cards and count.
                if (t.IsCompleted && t.Result.ApplyList != null)
                {
                    var count = t.Result.ApplyList.Count;
                    requestNumLabel.text = count.ToString();
                    GuildRequests = t.Result.ApplyList;
                    // The count and button update even while the panel is inactive, but cards are
                    // rebuilt only while it is active in the hierarchy.
                    requestListButton.SetActive(count > 0);

                    if (gameObject.activeInHierarchy)
                    {
                        if (count > 0)
                            CreateCards();
                        else
                            SendMessageUpwards("Reload", TeamUIMode.INFO);
                    }
                }
            });

        manager.WebAPI.StartTask(task, SetupRequestPanel);
    }

    public void OnChangedRequestState()
    {
        SetupRequestPanel();
        teamInformationPanel.GetMemberList();
    }
}
