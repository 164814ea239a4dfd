/*
 * One card per pending join request shown by RequestListPanel. CreateCards sets its request and
 * back reference, and the card turns accept or reject clicks into a confirmation dialog followed
 * by the matching web call. After a successful call it shows a result message and calls
 * OnChangedRequestState, so the panel fetches requests and members again.
 */
using Solleren.IteratorTasks;
using UnityEngine;
using Solleren.Eagle.Network;

public class RequestCard : MonoBehaviour
{

    public GuildRequestInfo GuildRequest;

    public RequestListPanel RequestListPanel;

    public void OnClickAccept()
    {
        YesNoDialogPanel.Open(TextManager.GetString("TEAM_REQUEST_ACCEPT_TITLE"), TextManager.Format("TEAM_REQUEST_ACCEPT_MESSAGE", GuildRequest.CharacterInfo.Name), Accept);
    }

    /// <summary>
    /// A failed call shows nothing and leaves the list as it is; Reject works the same way.
    /// </summary>
    private void Accept()
    {
        var manager = WebAPIManager.GetInstance();
        var task = manager.WebAPI.Interface.ApproveGuildRequestAsync(manager.CharacterInfo.Id, GuildRequest.Id)
            .OnComplete((t) =>
                {
                    if (t.IsCompleted)
                    {
                        // The applicant's name comes from GuildRequest, so the card's fields must
                        // be set before any click.
                        YesNoDialogPanel.Open(TextManager.GetString("TEAM_REQUEST_ACCEPTED_TITLE"), TextManager.Format("TEAM_REQUEST_ACCEPTED_MESSAGE", GuildRequest.CharacterInfo.Name));
                        RequestListPanel.OnChangedRequestState();
                    }
                });

        manager.WebAPI.StartTask(task, Accept);
    }

    public void OnClickReject()
    {
        YesNoDialogPanel.Open(TextManager.GetString("TEAM_REQUEST_REJECT_TITLE"), TextManager.Format("TEAM_REQUEST_REJECT_MESSAGE", GuildRequest.CharacterInfo.Name), Reject);
    }

    private void Reject()
    {
        var manager = WebAPIManager.GetInstance();
        var task = manager.WebAPI.Interface.RejectGuildRequestAsync(manager.CharacterInfo.Id, GuildRequest.Id)
            .OnComplete((t) =>
                {
                    if (t.IsCompleted)
                    {
                        YesNoDialogPanel.Open(TextManager.GetString("TEAM_REQUEST_REJECTED_TITLE"), TextManager.Format("TEAM_REQUEST_REJECTED_MESSAGE", GuildRequest.CharacterInfo.Name));
                        RequestListPanel.OnChangedRequestState();
                    }
                });

        manager.WebAPI.StartTask(task, Reject);
    }
}
