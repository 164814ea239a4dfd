/// <summary>
/// The trade shop's lineups.
/// </summary>
public class TradeShopLineupTable : MasterTable<TRADE_SHOP_LINEUP_DATA>
{
}
