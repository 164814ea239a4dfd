/*
 * Fills an item reward card with the amount, name and description, and has ImageLoader load the
 * icon from the item's icon path.
 */
using UnityEngine;

public class RewardItemCard : MonoBehaviour
{
    [SerializeField]
    UILabel amountLabel = default;
    [SerializeField]
    UILabel nameLabel = default;
    [SerializeField]
    UILabel detailLabel = default;
    [SerializeField]
    UITexture itemIcon = default;

    public void SetInfo(ITEM_DATA itemData, int amount)
    {
        amountLabel.text = amount.ToString();
        nameLabel.text = itemData.name;
        detailLabel.text = itemData.description;
        ImageLoader.LoadItemIcon(itemData.iconPath, itemIcon);
    }
}
