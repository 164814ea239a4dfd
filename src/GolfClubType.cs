/// <summary>
/// The kinds of clubs.
/// </summary>
public enum GolfClubType
{
	Wood,
	LongIron,
	ShortIron,
	PitchingWedge,
	SandWedge,
	Putter,
}
