/// <summary>
/// The avatar's motions for a result.
/// </summary>
public class AvatarAnimation
{
	/// <summary>The player's motion at the end of a battle: win, lose or draw.</summary>
	public static AnimationStateID GetBattleResultAnimationStateID(HoleResultInfo.TotalData totalData)
	{
		if (totalData.IsDraw)
		{
			return AnimationStateID.Draw;
		}
		return totalData.IsPlayerWin ? AnimationStateID.Win : AnimationStateID.Lose;
	}
}
