/*
 * Runs the screen for finding or founding a team. It fetches recommended or keyword-matched
 * guilds, rebuilds a scrolling list of TeamListItem rows, and walks the create flow from a warning
 * dialog through the form and a confirmation to the create call. The fetched teams and the pending
 * join request (sendingRequestTeam and sendingRequestId) are shared state that every list rebuild
 * reads. Each fetch stores that state first, then calls CleanTeamListView, then starts
 * ShowTeamList. Cancelling the pending request clears that state and sends Reload up the
 * hierarchy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using UnityEngine;

public class OtherTeamPanel : MonoBehaviour
{
    [SerializeField]
    UILabel otherTeamTopLabel;

    [SerializeField]
    GameObject teamTopPanel;
    [SerializeField]
    GameObject teamCreatePanel;
    [SerializeField]
    GameObject teamConfirmPanel;
    [SerializeField]
    GameObject teamDialogsPanel;
    [SerializeField]
    UILabel teamTopTitle;
    [SerializeField]
    GameObject teamListItemPrefab;
    [SerializeField]
    GameObject createTeamButtonPrefab;

    [SerializeField]
    UILabel teamSearchKeywordLabel;
    [SerializeField]
    UITable teamListTable;
    [SerializeField]
    UIDraggablePanel teamListPanel;
    [SerializeField]
    UILabel teamCreateNameLabel;
    [SerializeField]
    UILabel teamCreateCommentLabel;
    [SerializeField]
    UICheckbox teamCreateRecommendedCheckbox;
    [SerializeField]
    UICheckbox teamCreateAutoApprovalCheckbox;
    [SerializeField]
    UILabel teamConfirmNameLabel;
    [SerializeField]
    UILabel teamConfirmCommentLabel;
    [SerializeField]
    UILabel teamConfirmRecommendLabel1;
    [SerializeField]
    UILabel teamConfirmRecommendLabel2;
    [SerializeField]
    UILabel teamConfirmAutoJoinLabel1;
    [SerializeField]
    UILabel teamConfirmAutoJoinLabel2;
    [SerializeField]
    TeamDialogWindow teamDialogWindow;

    /// <summary>
    /// The guild the character has already asked to join, or null. Only the recommended fetch sets
    /// it, and outside keyword searches it is shown as a highlighted first row.
    /// </summary>
    GuildInfo sendingRequestTeam;
    /// <summary>
    /// Id of that pending request; null means there is nothing to cancel, and both OnCancel and
    /// Cancel stop early on it.
    /// </summary>
    int? sendingRequestId;
    List<GuildInfo> teams;

    void Awake()
    {
        otherTeamTopLabel.text = TextManager.GetString("TEAM_SEARCH_TOP");
        // Created here so ResetTeamList and ShowTeamList can run before any fetch has replaced the
        // list.
        teams = new List<GuildInfo>();
    }

    void OnShowCreatePanel()
    {
        CleanTeamListView();
        ResetTeamList();
        // ResetTeamList starts ShowTeamList, whose code up to its first yield runs at once and
        // switches the list panel back on, so the panel must be hidden here after that call.
        teamListPanel.gameObject.SetActive(false);
        teamTopPanel.SetActive(false);
        teamCreatePanel.SetActive(true);
        teamTopTitle.text = TextManager.GetString("TEAM_CREATE_TITLE");
        // The scrollbar stays hidden until ShowTop turns it back on.
        teamListPanel.verticalScrollBar.gameObject.SetActive(false);
    }

    void OnNewTeam()
    {
        teamDialogWindow.Open(TextManager.GetString("TEAM_CREATE_WARNING_DIALOG"), TextManager.GetString("TEAM_CREATE_WARNING_DIALOG_OK"), OnShowCreatePanel);
    }

    /// <summary>
    /// Sends the texts in the form labels, which OnCreateTeam has already trimmed. On success it
    /// caches the new guild id and info, stores the current time as the last chat timestamp and
    /// loads the guild scene. On failure nothing happens and the confirmation panel stays open.
    /// </summary>
    void OnCreateConfirmed()
    {
        var manager = WebAPIManager.GetInstance();
        var name = teamCreateNameLabel.text;
        var comment = teamCreateCommentLabel.text;
        var recommended = teamCreateRecommendedCheckbox.isChecked;
        var autoJoin = teamCreateAutoApprovalCheckbox.isChecked;
        var task = manager.WebAPI.Interface.CreateGuildAsync(manager.CharacterInfo.Id, name, comment, recommended, autoJoin)
            .OnComplete((t) =>
                {
                    if (t.IsCompleted)
                    {
                        manager.CharacterInfo.GuildId = t.Result.GuildInfo.Id;
                        GuildInfo.ForceUpdateGuildInfo(t.Result.GuildInfo);
                        PlayerPrefsManager.SetDateTime(PlayerPrefsManager.CharacterKey.LastChatMessageTimestamp,DateTime.Now);
                        Eagle.SceneSelector.LoadGuild();
                    }
                });

        manager.WebAPI.StartTask(task, OnCreateConfirmed);
    }

    void OnCreateCancelled()
    {
        teamConfirmPanel.SetActive(false);
    }

    void OnCreateTeam()
    {
        // Both fields must be non-empty after trimming, so a name of only spaces counts as empty
        // and the confirmation panel does not open.
        string name = teamCreateNameLabel.text.Trim();
        string comment = teamCreateCommentLabel.text.Trim();

        if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(comment))
        {
            return;
        }

        teamConfirmNameLabel.text = name;
        teamConfirmCommentLabel.text = comment;
        // The recommended and auto-approval answers each fill two labels with the same yes or no
        // text.
        teamConfirmRecommendLabel1.text = TextManager.GetString(teamCreateRecommendedCheckbox.isChecked ? "TEAM_CREATE_CONFIRM_YES" : "TEAM_CREATE_CONFIRM_NO");
        teamConfirmRecommendLabel2.text = teamConfirmRecommendLabel1.text;
        teamConfirmAutoJoinLabel1.text = TextManager.GetString(teamCreateAutoApprovalCheckbox.isChecked ? "TEAM_CREATE_CONFIRM_YES" : "TEAM_CREATE_CONFIRM_NO");
        teamConfirmAutoJoinLabel2.text = teamConfirmAutoJoinLabel1.text;
        // Writing the trimmed text back matters because OnCreateConfirmed reads these labels as
        // they are.
        teamCreateNameLabel.text = name;
        teamCreateCommentLabel.text = comment;

        teamConfirmPanel.SetActive(true);
    }

    void OnSearchClicked()
    {
        SearchGuilds();
    }

    void SearchGuilds()
    {
        var manager = WebAPIManager.GetInstance();
        // The search replaces teams but keeps sendingRequestTeam, and ShowTeamList(true) skips the
        // pending-request row, so only matches are listed, with the pending one still flagged if
        // it matches.
        var task = manager.WebAPI.Interface.SearchGuildAsync(manager.CharacterInfo.Id, teamSearchKeywordLabel.text)
            .OnComplete((t) =>
                {
                    if (t.IsCompleted)
                    {
                        teams = t.Result.Guilds;
                        CleanTeamListView();
                        teamTopTitle.text = TextManager.GetString("TEAM_SEARCH_TITLE");
                        // No match opens a notice whose OK button runs ShowTop, returning to the
                        // recommended list.
                        if (teams.Count == 0)
                        {
                            ShowDialog();
                        }
                        else
                        {
                            StartCoroutine(ShowTeamList(true));
                        }
                    }
                });

        manager.WebAPI.StartTask(task, SearchGuilds);
    }

    void RecommendedGuilds()
    {
        var manager = WebAPIManager.GetInstance();
        var task = manager.WebAPI.Interface.RecommendedGuildsAsync(manager.CharacterInfo.Id)
            .OnComplete((t) =>
                {
                    if (t.IsCompleted)
                    {
                        sendingRequestTeam = t.Result.SendingRequestGuild;
                        sendingRequestId = t.Result.SendingRequestId;
                        teams = t.Result.Guilds;
                        CleanTeamListView();

                        // With no recommendations and no pending request, the create top panel is
                        // shown instead of an empty list and ShowTeamList is not started.
                        if (teams.Count == 0 && sendingRequestTeam == null)
                        {
                            teamTopTitle.text = TextManager.GetString("TEAM_CREATE_TITLE");
                            teamTopPanel.SetActive(true);
                        }
                        else
                        {
                            teamTopTitle.text = TextManager.GetString("TEAM_RECOMMENDED_TITLE");
                            StartCoroutine(ShowTeamList(false));
                        }
                    }
                });

        manager.WebAPI.StartTask(task, RecommendedGuilds);
    }

    /// <summary>
    /// Empties the shared state and rebuilds the list, which then holds no rows and no create
    /// button because both depend on that state.
    /// </summary>
    void ResetTeamList()
    {
        sendingRequestTeam = null;
        teams.Clear();

        StartCoroutine(ShowTeamList(false));
    }

    /// <summary>
    /// Hides every sub-panel and removes all rows with DestroyImmediate, so they are gone before
    /// the next ShowTeamList adds its own; callers re-enable whichever panel they need.
    /// </summary>
    void CleanTeamListView()
    {
        teamTopPanel.SetActive(false);
        teamConfirmPanel.SetActive(false);
        teamCreatePanel.SetActive(false);
        teamListPanel.gameObject.SetActive(false);

        foreach (Transform child in teamListTable.children)
        {
            if (child != null)
            {
                NGUITools.DestroyImmediate(child.gameObject);
            }
        }

        teamListPanel.ResetPosition();
    }

    /// <summary>
    /// Rows are added in order: the pending-request team first when this is not a keyword search,
    /// then each fetched team, flagged when its Id equals the pending one, then the create button
    /// when teams is non-empty. For example, a pending request plus two recommendations gives rows
    /// 000 to 002 and the button 003.
    /// </summary>
    IEnumerator ShowTeamList(bool keywordSearch)
    {
        teamListPanel.gameObject.SetActive(true);

        int i = 0;
        if (sendingRequestTeam != null && !keywordSearch)
        {
            var teamGO = NGUITools.AddChild(teamListTable.gameObject, teamListItemPrefab);
            // The three-digit counter keeps names in list order when compared as strings, so "010"
            // comes after "009".
            teamGO.name = string.Format("{0:000} - Team List Item", i);
            var teamListItem = teamGO.GetComponent<TeamListItem>();
            teamListItem.SetTeamInfo(sendingRequestTeam, true);
            i++;
        }

        foreach (var team in teams)
        {
            var teamGO = NGUITools.AddChild(teamListTable.gameObject, teamListItemPrefab);
            teamGO.name = string.Format("{0:000} - Team List Item", i);

            var teamListItem = teamGO.GetComponent<TeamListItem>();
            teamListItem.SetTeamInfo(team, sendingRequestTeam == null ? false : sendingRequestTeam.Id == team.Id);
            i++;
        }

        if (teams.Count > 0)
        {
            var createTeamGO = NGUITools.AddChild(teamListTable.gameObject, createTeamButtonPrefab);
            createTeamGO.name = string.Format("{0:000} - Create Team Button", i);
            // The button's message target is this panel, so its click reaches a method here.
            createTeamGO.GetComponent<UIButtonMessage>().target = gameObject;
        }

        // Layout waits for the end of the frame before Reposition, and again before ResetPosition,
        // so the scroll reset sees the rows already placed.
        yield return new WaitForEndOfFrame();

        teamListTable.Reposition();

        yield return new WaitForEndOfFrame();

        teamListPanel.ResetPosition();
    }

    /// <summary>
    /// Needs a camera rendering the "2D UI" layer to parent the dialog; without one it logs an
    /// error and the cleared list stays empty.
    /// </summary>
    void ShowDialog()
    {
        var notify2DCamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("2D UI"));
        if (notify2DCamera == null)
        {
            Debug.LogError("[API] Could not find 2D camera in scene " + Application.loadedLevelName);
            return;
        }

        var dialogPanel = YesNoDialogPanel.CreateDialog(notify2DCamera.transform, TextManager.GetString("TEAM_SEARCH_NO_RESULT"), TextManager.GetString("TEAM_SEARCH_DIALOG_TITLE"), YesNoDialogPanel.DIALOG_TYPE.YES_ONLY);
        // Set so the dialog removes itself when its button is pressed.
        dialogPanel.IsDestroyOnButoonClick = true;
        dialogPanel.onYesClick += ShowTop;
    }

    /// <summary>
    /// Goes back from a search or create view to the recommended list, restoring the scrollbar
    /// hidden by OnShowCreatePanel.
    /// </summary>
    void ShowTop()
    {
        teamTopPanel.SetActive(false);
        teamCreatePanel.SetActive(false);
        ResetTeamList();
        RecommendedGuilds();

        teamListPanel.verticalScrollBar.gameObject.SetActive(true);
    }

    public void OnJoinTeam(GuildInfo team)
    {
        teamDialogWindow.JoinTeamDialog(team, sendingRequestTeam);
    }

    /// <summary>
    /// Asks for confirmation only when a request id is held; the message names the pending team.
    /// </summary>
    public void OnCancel()
    {
        if (sendingRequestId == null)
            return;

        YesNoDialogPanel.Open(TextManager.GetString("TEAM_REQUEST_CANCEL_TITLE"), TextManager.Format("TEAM_REQUEST_CANCEL_MESSAGE", sendingRequestTeam.Name), Cancel);
    }

    void Cancel()
    {
        // Checked again because the id may have been cleared between opening the confirmation and
        // confirming it.
        if (sendingRequestId == null)
            return;

        var manager = WebAPIManager.GetInstance();
        var task = manager.WebAPI.Interface.CancelGuildRequestAsync(manager.CharacterInfo.Id, sendingRequestId.Value)
            .OnComplete((t) =>
                {
                    if (t.IsCompleted)
                    {
                        // The message reads sendingRequestTeam.Name, so it must come before the
                        // fields are cleared below.
                        YesNoDialogPanel.Open(TextManager.GetString("TEAM_REQUEST_CANCELLED_TITLE"), TextManager.Format("TEAM_REQUEST_CANCELLED_MESSAGE", sendingRequestTeam.Name));
                        sendingRequestId = null;
                        sendingRequestTeam = null;
                        // Any ancestor with a Reload method receives it with TeamUIMode.OTHER.
                        SendMessageUpwards("Reload", TeamUIMode.OTHER);
                    }
                });

        manager.WebAPI.StartTask(task, Cancel);
    }
}
