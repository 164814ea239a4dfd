/*
 * Shows a popup asking the player to confirm the chosen gender. Show sets a gender-specific
 * message and character atlas, then activates the popup. Yes invokes onClickYes, to which
 * CharacterSelect subscribes OnClickStart, and then hides the popup; No and the Android back
 * button only hide it.
 */
using Solleren.Eagle.Network;
using System;
using UnityEngine;

public class CharacterSelectConfirmDialog : MonoBehaviour
{
    [SerializeField]
    private CharacterSelect characterSelect;
    [SerializeField]
    private UISprite characterSprite;
    [SerializeField]
    private UILabel messageLabel;

    [SerializeField]
    private UIAtlas maleAtlas;
    [SerializeField]
    private UIAtlas femaleAtlas;

    public Action onClickYes;

    public void Show(GENDER gender)
    {
        // Any other GENDER value skips both cases and keeps the previous message and atlas.
        switch (gender)
        {
            case GENDER.MALE:
                this.messageLabel.text = TextManager.GetString("CHARACTER_CREATE_CONFIRM_MALE");
                this.characterSprite.atlas = this.maleAtlas;
                break;
            case GENDER.FEMALE:
                this.messageLabel.text = TextManager.GetString("CHARACTER_CREATE_CONFIRM_FEMALE");
                this.characterSprite.atlas = this.femaleAtlas;
                break;

        }
        this.gameObject.SetActive(true);
    }

    private void OnYesClick()
    {
        // The callback runs while the dialog is still active and hides it only afterwards.
        if (this.onClickYes != null)
        {
            this.onClickYes.Invoke();
        }

        this.gameObject.SetActive(false);
    }

    private void OnNoClick()
    {
        this.gameObject.SetActive(false);
    }

    public void OnAndroidBackButton(AndroidBackListener listener)
    {
        // Marks the back event as consumed so it is not handled again, then closes the dialog as
        // if No were pressed.
        listener.EventReceived = true;
        this.OnNoClick();
    }
}
