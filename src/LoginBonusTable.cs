/// <summary>
/// The login bonus calendar, one row a day.
/// </summary>
public class LoginBonusTable : MasterTable<LOGIN_BONUS_DATA>
{
	public LOGIN_BONUS_DATA GetDay(int day)
	{
		return rows.Find(row => row.code == day);
	}
}
