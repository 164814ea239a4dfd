/*
 * Shows a confirm dialog whose OK button runs a stored callback, and uses it to confirm joining a
 * team. JoinTeamDialog chooses the texts, opens the dialog with OnJoinConfirmed as the callback
 * and remembers the team in joinTeam. On OK, the code either joins at once or sends a join request
 * through the web API, depending on the team's AutoApprove flag.
 */
using Solleren.Eagle.Network;
using UnityEngine;

public class TeamDialogWindow : MonoBehaviour
{
    [SerializeField] GameObject window = null;
    [SerializeField] UILabel teamDialogMessageLabel = null;
    [SerializeField] UILabel teamDialogOKLabel = null;
    /// <summary>
    /// Set by each Open call, replacing the previous callback, and run by OnDialogOK before the
    /// window is hidden.
    /// </summary>
    System.Action onOk = null;

    GuildInfo joinTeam;

    public void OnDialogCancelled()
    {
        window.SetActive(false);
    }

    void OnDialogOK()
    {
        onOk.Invoke();
        window.SetActive(false);
    }

    public void Open(string message, string okMessage, System.Action onOk)
    {
        teamDialogMessageLabel.text = message;
        teamDialogOKLabel.text = okMessage;
        this.onOk = onOk;
        window.SetActive(true);
    }

    /// <summary>
    /// Example: an auto-approving team and a null requestSending give TEAM_JOIN_WARNING_DIALOG
    /// filled with team.Name; a non-null requestSending switches to the _DOUBLE key, which also
    /// gets requestSending.Name.
    /// </summary>
    public void JoinTeamDialog(GuildInfo team, GuildInfo requestSending)
    {
        var message = TextManager.Format(
            team.AutoApprove ? "TEAM_JOIN_WARNING_DIALOG" : "TEAM_REQUEST_WARNING_DIALOG",
            team.Name);
        if (requestSending != null)
        {
            message = TextManager.Format(
                            team.AutoApprove ? "TEAM_JOIN_WARNING_DIALOG_DOUBLE" : "TEAM_REQUEST_WARNING_DIALOG_DOUBLE",
                            team.Name, requestSending.Name);
        }
        var messageOk = TextManager.GetString(
            team.AutoApprove ? "TEAM_JOIN_WARNING_DIALOG_OK" : "TEAM_REQUEST_WARNING_DIALOG_OK");
        Open(message, messageOk, OnJoinConfirmed);
        // joinTeam is read only after OK is pressed, so setting it after Open is enough.
        joinTeam = team;
    }

    public void OnJoinConfirmed()
    {
        if (joinTeam.AutoApprove)
        {
            JoinTeam();
        }
        else
        {
            SendJoinRequest();
        }
    }

    void JoinTeam()
    {
        var webAPIManager = WebAPIManager.GetInstance();
        var webAPI = webAPIManager.WebAPI;
        var it = webAPI.Interface.JoinGuildAsync(webAPIManager.CharacterInfo.Id, joinTeam.Id)
            .OnComplete(t =>
            {
                // On success the local character's GuildId is set, the team's cached info is
                // refreshed, the chat timestamp is reset to now and the guild scene is loaded.
                if (t.IsCompleted)
                {
                    webAPIManager.CharacterInfo.GuildId = joinTeam.Id;
                    GuildInfo.ForceUpdateGuildInfo(joinTeam);
                    PlayerPrefsManager.SetDateTime(PlayerPrefsManager.CharacterKey.LastChatMessageTimestamp, System.DateTime.Now);
                    Eagle.SceneSelector.LoadGuild();
                }
            });
        // The second argument calls JoinTeam again, which rebuilds the request from the current
        // joinTeam.
        webAPI.StartTask(it, () => JoinTeam());
    }

    void SendJoinRequest()
    {
        var webAPIManager = WebAPIManager.GetInstance();
        var webAPI = webAPIManager.WebAPI;
        var it = webAPI.Interface.CreateGuildRequestApplyAsync(joinTeam.Id, webAPIManager.CharacterInfo.Id)
            .OnComplete(t =>
            {
                if (t.IsCompleted)
                {
                    // A Reload(TeamUIMode) on this object or a parent, such as
                    // TeamMainPanel.Reload, redraws the team list even when it is already showing.
                    SendMessageUpwards("Reload", TeamUIMode.OTHER);
                }
            });
        webAPI.StartTask(it, () => SendJoinRequest());
    }

    public void OnAndroidBackButton(AndroidBackListener listener)
    {
        listener.EventReceived = true;
        OnDialogCancelled();
    }
}
