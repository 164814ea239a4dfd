/// <summary>
/// The result effects: a hole's score, and a battle's outcome over its base.
/// </summary>
public enum GolfCourseResultID
{
	Base,
	Win,
	Draw,
	Lose,
	HoleInOne,
	Condor,
	Albatross,
	Eagle,
	Birdie,
	Par,
	Bogey,
	DoubleBogey,
	TripleBogey,
	Puls4,
	Plus5,
	Plus6,
	Plus7,
	Plus8,
	Plus9,
}
