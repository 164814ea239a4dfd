/// <summary>
/// A box gacha's stock: the items left in the box of all it holds.
/// </summary>
[System.Serializable]
public class BOX_GACHA_DATA
{
	public int contents_num;
	public int total_num;
}
