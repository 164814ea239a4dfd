/*
 * Shows or hides the undress button by locker state, and in the top state picks its text sprite by
 * equip mode. Awake finds the child objects, then applies the HUD's initial state and mode.
 */
using UnityEngine;

public class LockerGetundressedPanel:Eagle.UI.UIBehaviour
{
    private GameObject undressButtonObj = null;
	[SerializeField]
	private UISprite undressSpr;
    private GameObject undressSpriteObj = null;

	void Awake()
	{
        this.undressButtonObj = base.transform.FindChild("Getundressed Button").gameObject;
        this.undressSpriteObj = base.transform.FindChild("Getundressed Button/Spritetext Getundressed").gameObject;
        this.undressSpr = undressSpriteObj.GetComponent<UISprite>();

        this.SetGetundressedButtonSprite(NewLockerHUD.initialLockerState, NewLockerHUD.initialEquipMode);
	}

    public void SetGetundressedButtonSprite(NewLockerHUD.eLOCKERSTATE lockerState, NewLockerHUD.eEQUIPMODE equipMode)
    {
        // Both references are set in Awake, so calls made before it runs return without doing
        // anything.
        if (this.undressButtonObj == null)
        {
            return;
        }
        if (this.undressSpr == null)
        {
            return;
        }

        // A locker state not listed here leaves the button's visibility and sprite as they were.
        switch (lockerState)
        {
            case NewLockerHUD.eLOCKERSTATE.Top:
                this.undressButtonObj.SetActive(true);
                // BUY picks the _A sprite; every other equip mode falls to _C.
                if (equipMode == NewLockerHUD.eEQUIPMODE.BUY)
                {
                    this.undressSpr.spriteName = "Spritetext Getundressed_A";
                }
                else
                {
                    this.undressSpr.spriteName = "Spritetext Getundressed_C";
                }
                break;
            case NewLockerHUD.eLOCKERSTATE.MainSelecting:
            case NewLockerHUD.eLOCKERSTATE.SubSelecting:
                this.undressButtonObj.SetActive(false);
                break;
        }
    }
}
