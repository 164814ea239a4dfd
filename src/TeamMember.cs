/*
 * Fills one row of a member list from a CharacterInfo and forwards clicks. The profile button
 * opens the member's profile, and the manage button goes to teamInformationPanel with the stored
 * character. The login label, membership sprite and manage button may be unassigned and are
 * skipped when null.
 */
using UnityEngine;
using Solleren.Eagle.Network;

public class TeamMember : MonoBehaviour
{
    [SerializeField] UILabel memberNameLabel = null;
    [SerializeField] UILabel memberLevelLabel = null;
    [SerializeField] UILabel memberLoginTimeLabel = null;
    [SerializeField] UISprite memberRankSprite = null;
    [SerializeField] UISprite memberShipSprite = null;
    [SerializeField] GameObject manageButton = null;

    public static readonly string MasterSpriteName = "Master Icon";
    public static readonly string SubMasterSpriteName = "Sub Master Icon";

    public TeamInformationPanel teamInformationPanel;

    /// <summary>
    /// Stored by SetCharacter and used later by the click handlers, so SetCharacter must run first.
    /// </summary>
    CharacterInfo characterInfo;

    public void SetCharacter(CharacterInfo characterInfo)
    {
        this.characterInfo = characterInfo;

        memberNameLabel.text = characterInfo.Name;
        memberLevelLabel.text = characterInfo.Level.ToString();
        if (memberLoginTimeLabel != null)
        {
            memberLoginTimeLabel.text = characterInfo.LastLoginTime;
        }
        memberRankSprite.spriteName = PlayerRankTable.GetRankData(characterInfo.Rank).GetIconName();

        if (memberShipSprite != null)
        {
            // Master and sub-master get their icons; any other membership type hides the sprite's
            // object.
            switch (characterInfo.GuildMembershipType)
            {
                case (int)GUILD_MEMBERSHIP_TYPE.MASTER:
                    memberShipSprite.spriteName = MasterSpriteName;
                    break;
                case (int)GUILD_MEMBERSHIP_TYPE.SUBMASTER:
                    memberShipSprite.spriteName = SubMasterSpriteName;
                    break;
                default:
                    memberShipSprite.gameObject.SetActive(false);
                    break;
            }

        }

        if (manageButton != null)
        {
            // Hidden on the local player's own row, because the ids are equal, so a player cannot
            // manage themselves.
            manageButton.SetActive(characterInfo.Id != WebAPIManager.GetInstance().CharacterInfo.Id);
        }
    }

    void OnShowProfile()
    {
        ProfileHUDManager.ShowPanel(characterInfo.Id);
    }

    public void OnClickManageButton()
    {
        teamInformationPanel.OnClickManageButton(characterInfo);
    }
}
