// Placeholder until the replay battle brings it: only what the golf course names. Delete it then.
using System;

public class HoleResultInfo
{
	public class TotalData
	{
		public bool IsPlayerWin { get { throw new NotImplementedException(); } }
	}

	public static TotalData Total() { throw new NotImplementedException(); }
}
