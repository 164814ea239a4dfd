/*
 * Drives one card in the avatar customization item grid. UpdateCardInfo stores the lineup entry
 * and the player's owned-item info, then shows the owned and equipped marks, or a lock, or a price
 * with a sale highlight. Ownership is taken to mean that non-null item info was passed in.
 * DefaultEquiped counts a default hair or face item as worn when the character's equipment has no
 * main item in that slot. Clicks hand the card itself to the onClick delegate, and Fitting lights
 * the try-on mark only for items the player does not own.
 */
using Solleren.Eagle.Network;
using UnityEngine;

public class AvatarCustomizeItemCard : MonoBehaviour
{
    [SerializeField]
    private UITexture itemIcon;
    [SerializeField]
    private GameObject havingMark;
    [SerializeField]
    private GameObject equipedMark;
    [SerializeField]
    private GameObject fittingMark;
    [SerializeField]
    private GameObject saleFlagRoot;
    [SerializeField]
    private GameObject priceRoot;
    [SerializeField]
    private UILabel priceLabel;
    [SerializeField]
    private GameObject lockIcon;
    [SerializeField]
    private UISprite iconBack;

    public System.Action<AvatarCustomizeItemCard> onClick;

    /// <summary>
    /// Price label color used when the current price is below the base price.
    /// </summary>
    private static readonly Color SalePriceColor = new Color32(254, 251, 6, 255);

    public ITEM_LINEUP_DATA ItemLineupData { get; private set; }
    /// <summary>
    /// Reads through ItemLineupData, so it throws until UpdateCardInfo has run; the setter does
    /// nothing.
    /// </summary>
    public ITEM_DATA ItemData { get { return ItemLineupData.ItemData; } private set { } }
    public CharacterItemInfo ItemInfo { get; private set; }
    public bool IsHaving { get { return ItemInfo != null; } }
    /// <summary>
    /// Requires ownership and, unlike the equipped mark set in UpdateCardInfo, ignores default
    /// equipment.
    /// </summary>
    public bool IsEquiped { get { return IsHaving && ItemInfo.IsMainSlotItem(); } }

    /// <summary>
    /// UIカードの、アイコンや、購入済み、装備済みなどの見た目を更新します。
    /// </summary>
    public void UpdateCardInfo(ITEM_LINEUP_DATA lineupData, CharacterItemInfo itemInfo, bool isLocked)
    {
        this.ItemLineupData = lineupData;
        this.ItemInfo = itemInfo;
        // Every refresh clears the try-on mark, so Fitting must be called again afterwards to
        // restore it.
        fittingMark.SetActive(false);
        ImageLoader.LoadItemIcon(this.ItemData.iconPath, itemIcon);
        if (IsHaving)
        {
            // An owned entry whose Amount is 0 counts as owned but shows no having mark.
            havingMark.SetActive(ItemInfo.Amount > 0);
            equipedMark.SetActive(itemInfo.IsMainSlotItem() || DefaultEquiped());
        }

        // 購入済みじゃ無かったら
        else
        {
            // ロックされていたら
            if (isLocked)
            {
                lockIcon.SetActive(true);
                itemIcon.color = Color.gray;
                iconBack.color = Color.gray;
            }
            else
            {
                priceRoot.SetActive(true);

                priceLabel.text = lineupData.cp.ToString();
                // A discount is detected by comparing prices; with base_cp 500 and cp 300 the
                // label reads "300" in the sale color and the sale flag shows.
                if (this.ItemLineupData.base_cp > this.ItemLineupData.cp)
                {
                    saleFlagRoot.SetActive(true);
                    priceLabel.color = SalePriceColor;
                }         
            }
        }

    }

    public bool DefaultEquiped()
    {
        // Non-default items are never treated as implicitly equipped.
        if (AvatarCustomizeController.IsDefaultEquipment(this.ItemLineupData) == false)
            return false;

        var charaEquipInfo = WebAPIManager.GetInstance().CharacterEquipmentInfo;

        // 髪型の場合は装備中の髪型がデフォルト装備だったら
        if (this.ItemData.IsAttachPoint(ATTACH_POINT.HAIR) && charaEquipInfo.Hair.MainCharacterItem == null)
            return true;
        // 顔の場合は装備中の顔デフォ装備だったら
        if (this.ItemData.IsAttachPoint(ATTACH_POINT.FACE) && charaEquipInfo.Face.MainCharacterItem == null)
            return true;

        return false;
    }

    /// <summary>
    /// ドレスアップの試着装備を現したマークの点灯/消灯を行います。
    /// </summary>
    public void Fitting(bool select)
    {
        // Selecting an owned item returns early and leaves the mark as it was; deselecting always
        // hides it.
        if (select && ItemInfo != null) return;
        fittingMark.SetActive(select);
    }

    /// <summary>
    /// Has no caller in this code; NGUI reaches it by its message name when the card is clicked.
    /// </summary>
    private void OnClick()
    {
        if (this.onClick != null)
        {
            this.onClick.Invoke(this);
        }
    }
}
