/// <summary>
/// The character as it was before a play's result: what the result screens count up from.
/// </summary>
public class SinglePlayResultBeforeInformation
{
	public int Level { get; private set; }

	public SinglePlayResultBeforeInformation(int level, int experience, int maxStorage)
	{
		Level = level;
	}
}
