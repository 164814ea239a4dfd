/*
 * Holds the contact form's labels and sprites, looked up by hierarchy path in Awake, and lets
 * ContactHUD set the texts, the pull-down arrow and the submit button state. A false "satisfy"
 * flag tints the matching background with the unsatisfy color to mark a field that failed
 * validation.
 */
using UnityEngine;
using System;

public class ContactPanel : MonoBehaviour
{
    [SerializeField]
    UIDraggablePanel contactDraggablePanel;

    [SerializeField]
    UILabel			userNameLabel;
    [SerializeField]
    UILabel			teamNameLabel;

    [SerializeField]
    UILabel			contactTypeLabel;
    [SerializeField]
    UILabel			contactTextLabel;

    [SerializeField]
    UISprite		contactTypeButtonBgSSpr;
    [SerializeField]
    UISprite		contactTypeButtonBgLSpr;
    [SerializeField]
    UISprite		contentTextBgSpr;

    [SerializeField]
    UIButtonMessage	submitButtonMsg;

    /// <summary>
    /// Pink tint with RGB of about (1, 0.51, 0.71), from 130/255 and 180/255.
    /// </summary>
    static readonly Color unsatisfy = new Color(1, 130f / 255f, 180f / 255f);

    void Awake()
    {
        // Awake replaces every serialized reference with one found by path, so each path must
        // match the child hierarchy exactly, including the double spaces in "Contact Type
        // ButtonL".
        var target = transform.FindChild("Contact Draggable Panel").gameObject;
        this.contactDraggablePanel = target.GetComponent<UIDraggablePanel>();

        target = transform.FindChild("Contact Draggable Panel/Contact Draggable Panel Contents/User Name Root/User Name Label").gameObject;
        this.userNameLabel = target.GetComponent<UILabel>();

        target = transform.FindChild("Contact Draggable Panel/Contact Draggable Panel Contents/Team Name Root/Team Name Label").gameObject;
        this.teamNameLabel = target.GetComponent<UILabel>();

        target = transform.FindChild("Contact Draggable Panel/Contact Draggable Panel Contents/Contact Type Root/Contact Type Pull Down/Contact Type Button Main/Contact Type  ButtonL/Contact Type Massage Label").gameObject;
        this.contactTypeLabel = target.GetComponent<UILabel>();

        target = transform.FindChild("Contact Draggable Panel/Contact Draggable Panel Contents/Contact Contents Root/Contact Contents Input/Submit Text Label").gameObject;
        this.contactTextLabel = target.GetComponent<UILabel>();

        target = transform.FindChild("Contact Draggable Panel/Contact Draggable Panel Contents/Contact Type Root/Contact Type Pull Down/Contact Type Button Main/Contact Type ButtonS/Contact Type Button BgS").gameObject;
        this.contactTypeButtonBgSSpr = target.GetComponent<UISprite>();

        target = transform.FindChild("Contact Draggable Panel/Contact Draggable Panel Contents/Contact Type Root/Contact Type Pull Down/Contact Type Button Main/Contact Type  ButtonL/Contact Type Button BgL").gameObject;
        this.contactTypeButtonBgLSpr = target.GetComponent<UISprite>();

        target = transform.FindChild("Contact Draggable Panel/Contact Draggable Panel Contents/Contact Contents Root/Contact Contents Input/Text Background").gameObject;
        this.contentTextBgSpr = target.GetComponent<UISprite>();

        target = transform.FindChild("Contact Draggable Panel/Contact Draggable Panel Contents/Submit Button").gameObject;
        this.submitButtonMsg = target.GetComponent<UIButtonMessage>();

        // Both validated backgrounds start white, meaning no field is marked invalid until a
        // SetContent...WithSatisfy call says so.
        this.contactTypeButtonBgLSpr.color = Color.white;
        this.contentTextBgSpr.color = Color.white;
    }

    //===================================================================================================================
    //===================================================================================================================
    //===================================================================================================================
    public string GetContentText()
    {
        // Returns the label text that the input shows, which is what OnSubmitContentText sends on.
        return this.contactTextLabel.text;
    }

    //===================================================================================================================
    //===================================================================================================================
    //===================================================================================================================
    public void SetPresetTexts(string userName, string teamName, string contactType, string contactText)
    {
        this.userNameLabel.text = userName;
        this.teamNameLabel.text = teamName;
        this.contactTypeLabel.text = contactType;
        this.contactTextLabel.text = contactText;
    }

    public void SetPullDownButtonDirection(bool up)
    {
        if (up)
        {
            // When the list is open, the arrow sprite changes and dragging the form is disabled;
            // closing reverses both.
            this.contactTypeButtonBgSSpr.spriteName = "Pull Down Button ob";
            this.contactDraggablePanel.enabled = false;
        }
        else
        {
            this.contactTypeButtonBgSSpr.spriteName = "Pull Down Button off";
            this.contactDraggablePanel.enabled = true;
        }
    }

    public void SetContentTypeWithSatisfy(string contactType, bool satisfy)
    {
        this.contactTypeLabel.text = contactType;

        // The type text is set whatever the flag; the flag chooses only between the white and
        // unsatisfy background tints.
        if (satisfy)
        {
            this.contactTypeButtonBgLSpr.color = Color.white;
        }
        else
        {
            this.contactTypeButtonBgLSpr.color = unsatisfy;
        }
    }

    public void SetContentTextWithSatisfy(string contactText, bool satisfy)
    {
        // Works like SetContentTypeWithSatisfy, but tints the text area's background.
        this.contactTextLabel.text = contactText;

        if (satisfy)
        {
            this.contentTextBgSpr.color = Color.white;
        }
        else
        {
            this.contentTextBgSpr.color = unsatisfy;
        }
    }

    public void SetSubmitButtonActive(bool active)
    {
        // Disabling the UIButtonMessage stops submit clicks from sending messages; the button
        // stays visible.
        this.submitButtonMsg.enabled = active;
    }
}
