/// <summary>
/// The clubs of a set, longest first; a record keeps the club as its number.
/// </summary>
public enum GolfClubEnum
{
	Wood1,
	Wood2,
	Wood3,
	Iron2,
	Iron3,
	Iron4,
	Iron5,
	Iron6,
	Iron7,
	Iron8,
	Iron9,
	PitchingWedge,
	SandWedge,
	Putter,
}
