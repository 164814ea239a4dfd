/*
 * Switches the status area between a status button and the parameter view. The button opens the
 * view, the close button brings the status button back, and Hide removes both.
 */
using UnityEngine;
using Solleren.Eagle.Network;

public class LockerStatusWindowPanel:Eagle.UI.UIBehaviour
{
    [SerializeField]
    private UIImageButton statusButton;

	[SerializeField]
	private LockerStatusParamRoot statusParamRoot;

    private void OnStatusButton()
    {
        this.statusButton.gameObject.SetActive(false);
        this.statusParamRoot.gameObject.SetActive(true);
    }

    private void OnCloseButton()
    {
        this.statusParamRoot.gameObject.SetActive(false);
        this.statusButton.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.statusButton.gameObject.SetActive(false);
        this.statusParamRoot.gameObject.SetActive(false);
    }

    public void Show(CharacterEquipmentInfo oldinfo, CharacterEquipmentInfo newinfo, NewLockerHUD.eSTATUDISPLAYTYPE displayType)
    {
        this.statusParamRoot.SetStatusDisplayType(displayType);
        this.statusParamRoot.SetStatusParam(oldinfo, newinfo);

        // Show refreshes the parameters even when the view is closed. It shows the button only
        // while the view is closed, so an open view stays open with fresh values.
        if (this.statusParamRoot.gameObject.activeInHierarchy == false)
        {
            this.statusButton.gameObject.SetActive(true);
        }
        else
        {
            this.statusButton.gameObject.SetActive(false);
        }
    }
}
