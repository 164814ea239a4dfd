/*
 * Hosts the team screen: it loads the shared header and chat UI under the 2D UI camera and maps
 * button handlers to TeamMainPanel modes. The return button first backs out of sub-views and open
 * windows, then leaves for the main menu.
 */
using UnityEngine;
using Eagle.UI;

public class TeamHUD : UIBehaviour
{
    [SerializeField] TeamMainPanel teamMainPanel = null;
    [SerializeField] GameObject editWindow = null;
    [SerializeField] GameObject newTeamWindow = null;

    void Awake()
    {
        Load2DUIObjects();
    }

    void Start()
    {
        // The STATE_OF_START entry is removed once it is seen, so only the first Start after it is
        // registered opens the other-teams view.
        if (Eagle.SharedObjectManager.Get("STATE_OF_START") != null)
        {
            Eagle.SharedObjectManager.Unregister("STATE_OF_START");
            OnShowOtherTeams();
        }
        
    }

    void Load2DUIObjects()
    {
        var uiCamera = transform.Find("2D UI Objects").GetComponentInChildren<UICamera>();
        var t = uiCamera.transform;
        
        LoadChildUI(t, "UIs/HeaderUI/Header UI");
        LoadChildUI(t, GuildChatUI.chatUIPath);
    }

    void OnPressReturnButton()
    {
        // The checks run in order. The NEW or REQUEST mode goes back to INFO, an open edit window
        // is closed, and an open new-team window returns to INFO. Otherwise the panel is asked,
        // and because its OnPressReturnButton always returns false, the main menu loads.
        if (teamMainPanel.uiMode == TeamUIMode.NEW || teamMainPanel.uiMode == TeamUIMode.REQUEST)
        {
            OnShowTeamInfo();
            return;
        }

        if (editWindow.activeInHierarchy)
        {
            editWindow.SetActive(false);
            return;
        }

        if (newTeamWindow.activeInHierarchy)
        {
            OnShowTeamInfo();
            return;
        }

        if (!teamMainPanel.OnPressReturnButton())
        {
            Eagle.SceneSelector.LoadMainMenu();
        }
    }

    void OnShowTeamInfo()
    {
        teamMainPanel.SwitchMode(TeamUIMode.INFO);
    }

    void OnShowOtherTeams()
    {
        teamMainPanel.SwitchMode(TeamUIMode.OTHER);
    }

    void OnShowNewTeam()
    {
        teamMainPanel.SwitchMode(TeamUIMode.NEW);
    }

    void OnShowRequestList()
    {
        teamMainPanel.SwitchMode(TeamUIMode.REQUEST);
    }
}
