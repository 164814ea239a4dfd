// Placeholder until the replay battle brings it: only what the golf course names. Delete it then.
using System;
using Solleren.Eagle.Network;

public class ReplayData
{
	public ReplayData(HolePlayRecordInfo info) { throw new NotImplementedException(); }

	public CharacterInfo GetCharacterInfo() { throw new NotImplementedException(); }

	public CharacterEquipmentInfo GenerateEquipmentInfo() { throw new NotImplementedException(); }

	public ShotRecordInfo GetFirstShotRecord() { throw new NotImplementedException(); }

	public ShotRecordInfo GetCurrentShotRecord() { throw new NotImplementedException(); }

	public void SetNextShot() { throw new NotImplementedException(); }

	public int GetScore() { throw new NotImplementedException(); }

	public int GetStrokeCount() { throw new NotImplementedException(); }

	public bool IsOverLimitScore() { throw new NotImplementedException(); }
}
