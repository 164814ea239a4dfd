using System.Collections.Generic;

/// <summary>
/// The information banners, in the order they are shown.
/// </summary>
public class InformationBannerTable : MasterTable<INFORMATION_BANNER_DATA>
{
	public List<INFORMATION_BANNER_DATA> GetByType(INFORMATION_BANNER_DATA.BannerType type)
	{
		return rows.FindAll(row => row.bannerType == type);
	}
}
