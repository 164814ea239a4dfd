/*
 * Shows a confirmation popup for buying an avatar item with CP. Show fills in the icon, the name,
 * the message and the balance before and after the purchase, then activates the popup and replays
 * its scale tween. Yes hides the popup and passes the stored lineup entry to yesAction, while No
 * and the Android back button only hide it.
 */
using Solleren.Eagle.Network;
using System;
using Network = Solleren.Eagle.Network;
using UnityEngine;

public class AvatarCustomizePurchaseDialog : MonoBehaviour
{
    [SerializeField]
    private TweenScale tween;
    [SerializeField]
    private UITexture itemIcon;
    [SerializeField]
    private UILabel itemNameLabel;
    [SerializeField]
    private UILabel messageLabel;
    [SerializeField]
    private UILabel beforeCpLabel;
    [SerializeField]
    private UILabel afterCpLabel;


    public Action<ITEM_LINEUP_DATA> yesAction;
    /// <summary>
    /// Holds the lineup entry from the last Show so that OnYesClick can hand it to yesAction.
    /// </summary>
    private ITEM_LINEUP_DATA lineup;

    public void Show(ITEM_LINEUP_DATA lineup)
    {
        this.lineup = lineup;

        var webApiManager = WebAPIManager.GetInstance();
        var currentHaveCp = webApiManager.UserInfo.Cp;
        var itemData = lineup.ItemData;

        ImageLoader.LoadItemIcon(itemData.iconPath, itemIcon);
        itemNameLabel.text = itemData.name;
        messageLabel.text = TextManager.Format("ITEM_SHOP_AVATAR_CUSTOMIZE_CONFIRM_MESSAGE", lineup.cp);
        beforeCpLabel.text = currentHaveCp.ToString();
        // Computed only for display and can be negative, for example a balance of 200 and a price
        // of 300 show -100.
        afterCpLabel.text = (currentHaveCp - lineup.cp).ToString();

        this.gameObject.SetActive(true);
        // Resetting before Play makes the open animation start over on each Show.
        tween.Reset();
        tween.Play(true);
    }

    private void OnYesClick()
    {
        // The dialog is hidden before the callback runs.
        this.gameObject.SetActive(false);

        if (this.yesAction != null)
        {
            this.yesAction.Invoke(this.lineup);
        }
    }

    private void OnNoClick()
    {
        this.gameObject.SetActive(false);
    }

    public void OnAndroidBackButton(AndroidBackListener listener)
    {
        // Marks the back event as consumed before closing the dialog as if No were pressed.
        listener.EventReceived = true;
        OnNoClick();
    }
}
