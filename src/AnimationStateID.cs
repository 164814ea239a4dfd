/// <summary>
/// The avatar's motions at a battle's result.
/// </summary>
public enum AnimationStateID
{
	Win,
	Lose,
	Draw,
}
