/*
 * Fills the detail panel for the selected item card. UpdateItemInfo uses the card's ownership to
 * choose between the equip panel and the buy panel, then sets the name, a description, a text tint
 * for each panel and the price. HideAll blanks the panel when nothing is selected.
 */
using Solleren.Eagle.Network;
using UnityEngine;

public class AvatarCustomizeSelectItemInfo : MonoBehaviour
{
    [SerializeField]
    private GameObject equipPanel;
    [SerializeField]
    private GameObject buyPanel;
    [SerializeField]
    private UILabel label1;
    [SerializeField]
    private UILabel label2;
    [SerializeField]
    private UITexture itemIcon;
    [SerializeField]
    private UILabel cpLabel;
    [SerializeField]
    private GameObject buyButton;

    private readonly Color32 equipLabel2ColorTint = new Color32(44, 108, 112, 255);
    private readonly Color32 buyLabel2ColorTint = new Color32(107, 37, 3, 255);

    public void UpdateItemInfo(AvatarCustomizeItemCard item, bool isLocked)
    {
        // These are re-enabled here because HideAll may have turned them off.
        itemIcon.gameObject.SetActive(true);
        label1.gameObject.SetActive(true);
        label2.gameObject.SetActive(true);

        ImageLoader.LoadItemIcon(item.ItemData.iconPath, itemIcon);
        equipPanel.SetActive(item.IsHaving);
        buyPanel.SetActive(!item.IsHaving);
        label1.text = item.ItemLineupData.name;
        // A locked item shows the text explaining how to unlock it instead of its normal
        // description.
        label2.text = isLocked ? item.ItemLineupData.unlocking_description : item.ItemLineupData.description;
        label2.color = item.IsHaving ? equipLabel2ColorTint : buyLabel2ColorTint;
        // The price is written even for owned items, whose buy panel is hidden.
        cpLabel.text = item.ItemLineupData.cp.ToString();

        // The buy button is hidden whenever the item is locked, whatever its ownership.
        buyButton.SetActive(!isLocked);
    }

    public void HideAll()
    {
        equipPanel.SetActive(false);
        buyPanel.SetActive(false);
        itemIcon.gameObject.SetActive(false);
        label1.gameObject.SetActive(false);
        label2.gameObject.SetActive(false);
    }
}
