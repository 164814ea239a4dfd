// Placeholder until the shops bring ShopHUD: only what the home screen's files name. Delete it then.
public class ShopHUD
{
	public enum Mode
	{
		Inventory,
		ItemShop,
		CPShop,
	}

	public static bool Opened;
}
