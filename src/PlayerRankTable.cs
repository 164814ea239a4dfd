/// <summary>
/// The player ranks (classes), lowest first.
/// </summary>
public class PlayerRankTable : MasterTable<PLAYER_RANK_DATA>
{
	public static PLAYER_RANK_DATA GetRankData(int rank)
	{
		return MasterDataManager.Instance.Get<PlayerRankTable>().All().Find(row => row.code == rank);
	}
}
