/*
 * A dialog for managing one member: kicking, passing the master role and toggling sub-master. Each
 * action opens a YesNoDialogPanel confirmation whose Yes runs an Exec method. That method calls
 * the web API with the guild id, the local player's id and the target's id. On success it closes
 * this dialog and shows a YES_ONLY result dialog. Setting CharacterInfo refreshes every label, and
 * TeamInformationPanel must be assigned by code, because it is not serialized, before any action
 * completes.
 */
using UnityEngine;
using Solleren.Eagle.Network;

public class TeamMemberManagementDialog : MonoBehaviour
{
    [SerializeField] UILabel memberNameLabel = null;
    [SerializeField] UILabel memberLevelLabel = null;
    [SerializeField] UILabel memberLoginTimeLabel = null;
    [SerializeField] UISprite memberRankSprite = null;
    [SerializeField] UILabel subMasterButtonLabel = null;
    [SerializeField] UILabel descriptionLabel = null;

    /// <summary>
    /// Non-serialized, so it stays null until code assigns it; the success paths call GetMemberList
    /// on it.
    /// </summary>
    [System.NonSerialized] public TeamInformationPanel TeamInformationPanel = null;

    CharacterInfo characterInfo;

    public CharacterInfo CharacterInfo
    {
        get
        {
            return characterInfo;
        }

        set
        {
            characterInfo = value;
            SetCharacterInfo();
        }
    }

    void SetCharacterInfo()
    {
        memberNameLabel.text = CharacterInfo.Name;
        memberLevelLabel.text = CharacterInfo.Level.ToString();
        memberLoginTimeLabel.text = characterInfo.LastLoginTime;
        descriptionLabel.text = TextManager.Format("TEAM_MANAGE_DIALOG_MESSAGE", CharacterInfo.Name);
        memberRankSprite.spriteName = PlayerRankTable.GetRankData(CharacterInfo.Rank).GetIconName();
        // The button label reflects what the sub-master action will do: TO_SUBMASTER for anyone
        // not a sub-master, and FROM_SUBMASTER for a current sub-master.
        subMasterButtonLabel.text = TextManager.GetString(
            CharacterInfo.GuildMembershipType != (int)GUILD_MEMBERSHIP_TYPE.SUBMASTER ?
			"TEAM_MEMBER_CHANGED_TO_SUBMASTER" : "TEAM_MEMBER_CHANGED_FROM_SUBMASTER");
    }

    void OnShowProfile()
    {
        ProfileHUDManager.ShowPanel(CharacterInfo.Id);
    }

    void Kick()
    {
        YesNoDialogPanel.Open(TextManager.GetString("TEAM_MEMBER_KICK_TITLE"),
            TextManager.Format("TEAM_MEMBER_KICK_MESSAGE", CharacterInfo.Name),
            ExecKick, null);
    }

    void ExecKick()
    {
        var webAPIManager = WebAPIManager.GetInstance();
        var webAPI = webAPIManager.WebAPI;
        var it = webAPI.Interface.KickMemberAsync(
                webAPIManager.CharacterInfo.GuildId.Value,
                webAPIManager.CharacterInfo.Id, characterInfo.Id)
            .OnComplete(t =>
            {
                if (t.IsCompleted)
                {
                    // The list is refreshed before this dialog hides. The kicked message still
                    // reads CharacterInfo, which keeps the kicked member's data.
                    TeamInformationPanel.GetMemberList();
                    gameObject.SetActive(false);
                    YesNoDialogPanel.Open(TextManager.GetString("TEAM_MEMBER_KICKED_TITLE"),
                        TextManager.Format("TEAM_MEMBER_KICKED_MESSAGE", CharacterInfo.Name),
                        null, null, YesNoDialogPanel.DIALOG_TYPE.YES_ONLY);
                }
            });
        webAPI.StartTask(it, () => ExecKick());
    }

    void ChangeMaster()
    {
        ChangeConfirmDialog("MASTER", ExecChangeMaster);
    }

    void ExecChangeMaster()
    {
        ChangeMembershipType(GUILD_MEMBERSHIP_TYPE.MASTER, () =>
            {
                // Passing the master role reloads the whole guild scene rather than only the
                // member list, because the local player's own role changes.
                ChangedDialog("MASTER", () => ReloadScene());
            });
    }

    void ReloadScene()
    {
        Eagle.SceneSelector.LoadGuild();
    }

    void ChangeSubMaster()
    {
        // Toggles: a member who is not a sub-master is promoted to SUBMASTER, and a current
        // sub-master goes back to GENERAL.
        if (CharacterInfo.GuildMembershipType != (int)GUILD_MEMBERSHIP_TYPE.SUBMASTER)
        {
            ChangeConfirmDialog("SUBMASTER", ExecChangeSubMaster);
        }
        else
        {
            ChangeConfirmDialog("GENERAL", ExecChangeGeneral);
        }
    }

    void ExecChangeSubMaster()
    {
        ChangeMembershipType(GUILD_MEMBERSHIP_TYPE.SUBMASTER, () =>
            {
                ChangedDialog("SUBMASTER", () => TeamInformationPanel.GetMemberList());
            });
    }

    void ExecChangeGeneral()
    {
        ChangeMembershipType(GUILD_MEMBERSHIP_TYPE.GENERAL, () =>
            {
                ChangedDialog("GENERAL", () => TeamInformationPanel.GetMemberList());
            });
    }

    /// <summary>
    /// Shared path for every role change. onFinished runs before this dialog is hidden, and the
    /// retry callback calls the method again with the same type and callback.
    /// </summary>
    void ChangeMembershipType(GUILD_MEMBERSHIP_TYPE membershipType, System.Action onFinished)
    {
        var webAPIManager = WebAPIManager.GetInstance();
        var webAPI = webAPIManager.WebAPI;
        var it = webAPI.Interface.ChangeMembershipTypeAsync(
                webAPIManager.CharacterInfo.GuildId.Value,
                webAPIManager.CharacterInfo.Id, characterInfo.Id, (int)membershipType)
            .OnComplete(t =>
            {
                if (t.IsCompleted)
                {
                    onFinished.Invoke();
                    gameObject.SetActive(false);
                }
            });
        webAPI.StartTask(it, () => ChangeMembershipType(membershipType, onFinished));
    }

    /// <summary>
    /// kind builds the text keys; for example, "SUBMASTER" gives TEAM_MEMBER_CHANGE_SUBMASTER_TITLE
    /// and TEAM_MEMBER_CHANGE_SUBMASTER_MESSAGE, and the message is formatted with the member's
    /// name.
    /// </summary>
    void ChangeConfirmDialog(string kind, System.Action onOK)
    {
        YesNoDialogPanel.Open(TextManager.GetString("TEAM_MEMBER_CHANGE_" + kind + "_TITLE"),
                              TextManager.Format("TEAM_MEMBER_CHANGE_" + kind + "_MESSAGE", CharacterInfo.Name),
                              onOK, null);

    }

    /// <summary>
    /// Uses the CHANGED_ key family, for example TEAM_MEMBER_CHANGED_GENERAL_TITLE, which differs
    /// from the TO_/FROM_SUBMASTER button keys. onOK runs from the only button.
    /// </summary>
    void ChangedDialog(string kind, System.Action onOK)
    {
        YesNoDialogPanel.Open(TextManager.GetString("TEAM_MEMBER_CHANGED_" + kind + "_TITLE"),
                              TextManager.Format("TEAM_MEMBER_CHANGED_" + kind + "_MESSAGE", CharacterInfo.Name),
                              onOK, null, YesNoDialogPanel.DIALOG_TYPE.YES_ONLY);

    }

    public void OnAndroidBackButton(AndroidBackListener listener)
    {
        // Marks the back press as handled and then hides this dialog without asking for
        // confirmation.
        listener.EventReceived = true;
        gameObject.SetActive(false);
    }

}
