/*
 * Keeps exactly one of four team panels visible, based on uiMode. SwitchMode hides every panel and
 * then shows the one for the new mode, while Reload forces this even when the mode is unchanged.
 */
using UnityEngine;

public class TeamMainPanel : MonoBehaviour
{
    [SerializeField] GameObject teamInfoPanel = null;
    [SerializeField] OtherTeamPanel otherTeamsPanel = null;
    [SerializeField] GameObject newTeamPanel = null;
    [SerializeField] GameObject requestListPanel = null;

    public TeamUIMode uiMode = TeamUIMode.INFO;

    void Awake()
    {
        // The start state shows the info panel, which matches the INFO default of uiMode;
        // newTeamPanel is left as it is.
        teamInfoPanel.SetActive(true);
        requestListPanel.SetActive(false);
        otherTeamsPanel.gameObject.SetActive(false);
    }

    public void Reload(TeamUIMode newUIMode)
    {
        SwitchMode(newUIMode, true);
    }

    public void SwitchMode(TeamUIMode newUIMode, bool reload = false)
    {
        // Without reload, switching to the current mode does nothing, so the other-teams list is
        // not reset to its top.
        if (uiMode == newUIMode && !reload)
        {
            return;
        }
        teamInfoPanel.SetActive(false);
        otherTeamsPanel.gameObject.SetActive(false);
        newTeamPanel.SetActive(false);
        requestListPanel.SetActive(false);
        switch (newUIMode)
        {
            case TeamUIMode.INFO:
                teamInfoPanel.SetActive(true);
                break;
            case TeamUIMode.OTHER:
                otherTeamsPanel.gameObject.SetActive(true);
				otherTeamsPanel.SendMessage("ShowTop");
                break;
            case TeamUIMode.NEW:
                newTeamPanel.SetActive(true);
                break;
            case TeamUIMode.REQUEST:
                requestListPanel.SetActive(true);
                break;
        }
        // It is set last, so a mode with no case leaves every panel hidden but is still recorded.
        uiMode = newUIMode;
    }

    public bool OnPressReturnButton()
    {
        return false;
    }
}
