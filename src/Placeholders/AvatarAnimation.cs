// Placeholder until the replay battle brings it: only what the golf course names. Delete it then.
using System;

public class AvatarAnimation
{
	public static AnimationStateID GetBattleResultAnimationStateID(HoleResultInfo.TotalData totalData) { throw new NotImplementedException(); }
}
