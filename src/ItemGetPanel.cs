/*
 * Fills the reward panel with the item's background, its icon and the text "name × amount", so an
 * amount of 3 reads "<name> × 3".
 */
using UnityEngine;

public class ItemGetPanel : MonoBehaviour
{
	[SerializeField] private UITexture	itemIcon;
	[SerializeField] private UISprite	itemBg;
	[SerializeField] private UILabel	itemName;
	
	public void SetInfo(LOGIN_BONUS_DATA data)
	{
		var item = data.GetItemData();
		itemBg.spriteName = Solleren.Eagle.Network.CharacterItemInfo.GetIconBackgroundSpriteName(item);
		ImageLoader.LoadItemIcon(item.iconPath, this.itemIcon);
		itemName.text = string.Format("{0} × {1}", item.name, data.amount);
	}
}
