// Placeholder until the gacha brings GachaManager: only what the home screen's files name. Delete it then.
public class GachaManager
{
	public enum GachaMode
	{
		GACHA_TOP = 0,
	}
}
