/// <summary>
/// The one-shot effects of the golf course.
/// </summary>
public enum EffectID
{
	CupIn,
}
