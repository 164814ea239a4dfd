// Placeholder until the golf course brings the hole record: only what NightmareResumeData names. Delete it then.
using System;

public class HoleRecord
{
	public int StrokeCount { get; private set; }

	public int GetPlayPoints() { throw new NotImplementedException(); }

	public NightmareResumeData.HoleProgressData ToNightmareResumeData(bool isPenalty) { throw new NotImplementedException(); }

	public void FromNightmareResumeData(NightmareResumeData.HoleProgressData data) { throw new NotImplementedException(); }

	public void FromNightmareResumeData(NightmareResumeData.HoleRecordData data) { throw new NotImplementedException(); }
}
