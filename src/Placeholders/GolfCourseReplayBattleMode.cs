// Placeholder until the replay battle brings it: only what the golf course names. Delete it then.
using System;

public class GolfCourseReplayBattleMode : GolfCourseGameMode
{
	public override void StartHole(Action onFinished) { throw new NotImplementedException(); }

	public override void FinishHole() { throw new NotImplementedException(); }
}
