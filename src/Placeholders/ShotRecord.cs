// Placeholder until the golf course brings the shot record: only what NightmareResumeData names. Delete it then.
using System;

public class ShotRecord
{
	public NightmareResumeData.ShotRecordData ToNightmareResumeData() { throw new NotImplementedException(); }

	public void FromNightmareResumeData(NightmareResumeData.ShotRecordData data) { throw new NotImplementedException(); }
}
