using UnityEngine;

/// <summary>
/// A trade shop lineup: its item, its EP and rare EP price and how often it was traded. The trade
/// button asks the scene's controller for the trade.
/// </summary>
public class TradeShopItemCard : MonoBehaviour
{
	[SerializeField] UILabel nameLabel;
	[SerializeField] UILabel epLabel;
	[SerializeField] UILabel rareEpLabel;
	[SerializeField] UILabel countLabel;
	[SerializeField] UITexture iconTexture;

	public TRADE_SHOP_LINEUP_DATA Data { get; private set; }

	public void SetLineupData(TRADE_SHOP_LINEUP_DATA data, int count)
	{
		Data = data;
		nameLabel.text = data.name;
		epLabel.text = data.ep.ToString();
		rareEpLabel.text = data.rare_ep.ToString();
		countLabel.text = count.ToString();
		ImageLoader.LoadItemIcon(data.ItemData.iconPath, iconTexture);
	}

	void OnTradeButton()
	{
		SendMessageUpwards("RequestTradeItem", this);
	}
}
