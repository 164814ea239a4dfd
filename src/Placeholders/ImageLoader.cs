// Placeholder until ImageLoader.cs enters the build with the downloads: only what the home screen's files name. Delete it then.
public class ImageLoader
{
	public static void LoadItemIcon(string iconName, UITexture texture = null)
	{
	}

	public static void LoadBannerImage(string imageName, UITexture texture)
	{
	}

	public static void LoadTradeShopBannerImage(string imageName, UITexture texture)
	{
	}
}
