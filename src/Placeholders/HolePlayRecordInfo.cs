// Placeholder until the replay battle brings it: only what the golf course names. Delete it then.
using System;

namespace Solleren.Eagle.Network
{
	public partial class HolePlayRecordInfo
	{
		public HoleResultInfo.TotalData ToTotalData(HoleRecord holeRecord) { throw new NotImplementedException(); }
	}
}
