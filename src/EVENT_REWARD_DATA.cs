/// <summary>
/// A row of the event reward master: the reward given once a score of the point type reaches the
/// value.
/// </summary>
[System.Serializable]
public class EVENT_REWARD_DATA
{
	public int event_code;
	public TOURNAMENT_POINT_TYPE point_type;
	public int point_value;
	public COMPETITION_TYPE competition_type;
	public string master_reward_name;
}
