/// <summary>
/// A row of the information banner master: the banner's image and the scene a tap jumps to
/// ("Name" or "Name@option", a JumpScene.SceneName).
/// </summary>
[System.Serializable]
public class INFORMATION_BANNER_DATA
{
	public enum BannerType
	{
		Home,
		TradeShop,
	}

	public BannerType bannerType;
	public string imageName;
	public string sceneName;
}
