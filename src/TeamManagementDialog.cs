/*
 * Edits the player's team settings. Setting Info copies the team's name, comment and flags into
 * the labels and checkboxes. Submit sends the edited values to the web API and, on success, passes
 * the returned GuildInfo to TeamInformationPanel and closes.
 */
using UnityEngine;
using Solleren.Eagle.Network;

public class TeamManagementDialog : MonoBehaviour
{
    [SerializeField] UILabel teamNameLabel = null;
    [SerializeField] UILabel teamCommentLabel = null;
    [SerializeField] UICheckbox recommendCheckbox = null;
    [SerializeField] UICheckbox autoAcceptCheckbox = null;

    public TeamInformationPanel TeamInformationPanel = null;

    GuildInfo info;

    public GuildInfo Info
    {
        get
        {
            return info;
        }

        // The value must be non-null, because all four fields are read from it at once.
        set
        {
            info = value;
            teamNameLabel.text = info.Name;
            teamCommentLabel.text = info.Comment;
            recommendCheckbox.isChecked = info.Recommended;
            autoAcceptCheckbox.isChecked = info.AutoApprove;
        }
    }

    public void Submit()
    {
        var webAPIManager = WebAPIManager.GetInstance();
        var webAPI = webAPIManager.WebAPI;
        // GuildId.Value requires that the player has a guild id; the name and comment are trimmed
        // before sending.
        var it = webAPI.Interface.EditGuildAsync(
                webAPIManager.CharacterInfo.GuildId.Value,
                webAPIManager.CharacterInfo.Id,
                teamNameLabel.text.Trim(),
                teamCommentLabel.text.Trim(),
                autoAcceptCheckbox.isChecked,
                false,
                recommendCheckbox.isChecked
            )
            .OnComplete(t =>
            {
                if (t.IsCompleted)
                {
                    TeamInformationPanel.UpdateGuildInfo(t.Result.GuildInfo);
                    gameObject.SetActive(false);
                }
            });
        // The retry callback calls Submit again, so it re-reads the current label and checkbox
        // values.
        webAPI.StartTask(it, () => Submit());
    }
}
