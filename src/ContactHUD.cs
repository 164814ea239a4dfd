/*
 * Handles the contact form screen: it forwards preset and validated values to ContactPanel and
 * toggles the contact-type pull-down list. It also sends the form's type and text to
 * ContactHUDManager, shows a dialog when sending fails validation, opens the privacy policy web
 * view and handles the Android back button. The pull-down's open state is popupRootObj being
 * active.
 */
using UnityEngine;

using Solleren.UI.NGUIHelper;
using Eagle.UI;

public class ContactHUD : UIBehaviour
{
    [SerializeField]
    GameObject	yesNoDialogPrefab;
    [SerializeField]
    GameObject	noticeWebPanelPrefab;

    [SerializeField]
    ContactPanel	contactPanel;
    [SerializeField]
    GameObject		popupRootObj;

    void Awake()
    {
        // The pull-down list starts closed, so the first click on either pull-down button opens
        // it.
        popupRootObj.SetActive(false);
    }

    //===================================================================================================================
    //===================================================================================================================
    //===================================================================================================================
    public void SetPresetTexts(string userName, string teamName, string contactType, string contactText)
    {
        this.contactPanel.SetPresetTexts(userName, teamName, contactType, contactText);
    }

    public void SetContentTypeWithSatisfy(string contactType, bool satisfy)
    {
        this.contactPanel.SetContentTypeWithSatisfy(contactType, satisfy);
    }

    public void SetContentTextWithSatisfy(string contactText, bool satisfy)
    {
        this.contactPanel.SetContentTextWithSatisfy(contactText, satisfy);
    }

    //==============================================================================================
    /// <summary>
    /// Ons the click close button.
    /// </summary>
    public void OnClickCloseButton()
    {
        ContactHUDManager.HidePanel();
    }

    //==============================================================================================
    /// <summary>
    /// Ons the click text pull down.
    /// </summary>
    public void OnClickTextPullDown()
    {
        // Toggles the list, then points the pull-down arrow to match the new state; ContactPanel
        // also disables dragging while the list is open.
        this.popupRootObj.SetActive(!this.popupRootObj.activeInHierarchy);
        this.contactPanel.SetPullDownButtonDirection(this.popupRootObj.activeInHierarchy);

        // 閉じるときに内容を更新
        if (this.popupRootObj.activeInHierarchy == false)
        {
            // The chosen type is sent to the manager only when the list closes, not when it opens.
            ContactHUDManager.UpdateContextType();
        }
    }

    //==============================================================================================
    /// <summary>
    /// Ons the click button pull down.
    /// </summary>
    public void OnClickButtonPullDown()
    {
        this.popupRootObj.SetActive(!this.popupRootObj.activeInHierarchy);
        this.contactPanel.SetPullDownButtonDirection(this.popupRootObj.activeInHierarchy);

        // 閉じるときに内容を更新
        if (this.popupRootObj.activeInHierarchy == false)
        {
            ContactHUDManager.UpdateContextType();
        }
    }

    //==============================================================================================
    /// <summary>
    /// Ons the click content type L.
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickContentTypeL(GameObject sender)
    {
        // The clicked entry's label text becomes the contact type. An entry with no label still
        // closes the list, without changing the type.
        UILabel	contentTypeLabel = sender.GetComponentInChildren<UILabel>();
        if (contentTypeLabel)
        {
            ContactHUDManager.SetContextType(contentTypeLabel.text);
        }

        this.popupRootObj.SetActive(false);
        this.contactPanel.SetPullDownButtonDirection(this.popupRootObj.activeInHierarchy);
    }

    //==============================================================================================
    /// <summary>
    /// Ons the submit content text.
    /// </summary>
    public void OnSubmitContentText()
    {
        // Reads the panel's text label and passes it to the manager; ContactContensInput triggers
        // this on losing focus.
        string context = this.contactPanel.GetContentText();
        ContactHUDManager.SetContextText(context);
    }

    //==============================================================================================
    /// <summary>
    /// Ons the click send contact.
    /// </summary>
    public void OnClickSendContact()
    {
        int result = ContactHUDManager.OpenMailView();

        // A result of 1 means the mail view opened, so no dialog is shown. A result of 0 shows the
        // no-content message, and a result above contentTextMaxLegnth shows the over-length
        // message.
        if (result == 1)
        {
            return;
        }

        string dialogMessage = string.Empty;

        if (result == 0)
        {
            dialogMessage = TextManager.GetString("CONTACT_DIALOG_NOCONTENT");
        }
        else if (result > ContactHUDManager.contentTextMaxLegnth)
        {
            dialogMessage = string.Format(TextManager.GetString("CONTACT_DIALOG_OVERCONTENT"), ContactHUDManager.contentTextMaxLegnth);
        }

        // Submit stays disabled while the dialog is open and is re-enabled by either dialog
        // button.
        this.contactPanel.SetSubmitButtonActive(false);

        var yesNoPanel = YesNoDialogPanel.CreateDialog(this.transform.parent, dialogMessage, TextManager.GetString("CONTACT_DIALOG_TITLE"), YesNoDialogPanel.DIALOG_TYPE.YES_ONLY);
        yesNoPanel.onYesClick += () => 
        {
            this.contactPanel.SetSubmitButtonActive(true);
        };

        yesNoPanel.onNoClick += () => 
        {
            this.contactPanel.SetSubmitButtonActive(true);
        };
    }

    //==============================================================
    /// <summary>
    /// プライバシーポリシー.
    /// </summary>
    public void OnPrivacyPolicy()
    {
        // The web panel is loaded under the camera of the first UIAnchor in children, and the same
        // camera is passed to SetupWebView.
        var uiCam = this.GetComponentInChildren<UIAnchor>().uiCamera;
        var uiCanvasTransform = uiCam.transform;

        var noticeWebPanelObj = LoadChildUIFromPrefab(uiCanvasTransform, noticeWebPanelPrefab);
        var noticeWebPanel = noticeWebPanelObj.GetComponent<NoticeWebPanel>();
        noticeWebPanel.SetupWebView(uiCam, false);

        var url = UrlManager.GetWebViewUrl("PRIVACY_POLICY");
        noticeWebPanel.LoadURL(url);
    }

    //==============================================================
    /// <summary>
    /// AndroidBack.
    /// </summary>
    /// <param name="listener">Listener.</param>
    public void OnAndroidBackButton(AndroidBackListener listener)
    {
        // ボタンイベントOK
        listener.EventReceived = true;

        // プルダウンしてたら戻す
        if (this.popupRootObj.activeInHierarchy)
        {
            // An open pull-down list is closed first; only when it is already closed does back
            // close the whole panel.
            this.popupRootObj.SetActive(false);
            this.contactPanel.SetPullDownButtonDirection(false);
            return;
        }
        else
        {
            this.OnClickCloseButton();
        }
    }
}
