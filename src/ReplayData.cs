using Solleren.Eagle.Network;

/// <summary>
/// A recorded opponent's play of a hole, shot by shot, as its replay goes on.
/// </summary>
public class ReplayData
{
	readonly HolePlayRecordInfo info;
	int shotIndex = -1;

	public ReplayData(HolePlayRecordInfo info)
	{
		this.info = info;
	}

	public CharacterInfo GetCharacterInfo()
	{
		return new CharacterInfo { Id = info.CharacterId, Name = info.CharacterName, Gender = info.CharacterGender, Mp = info.CharacterFirstMp };
	}

	/// <summary>The opponent's equipment as the record holds it.</summary>
	public CharacterEquipmentInfo GenerateEquipmentInfo()
	{
		return info.CharacterEquipmentInfo;
	}

	public ShotRecordInfo GetFirstShotRecord()
	{
		return info.ShotRecords[0];
	}

	/// <summary>The shot being replayed: one of number 0 before the first, null past the last.</summary>
	public ShotRecordInfo GetCurrentShotRecord()
	{
		if (shotIndex < 0)
		{
			return new ShotRecordInfo();
		}
		return shotIndex < info.ShotRecords.Count ? info.ShotRecords[shotIndex] : null;
	}

	public void SetNextShot()
	{
		shotIndex++;
	}

	public int GetScore()
	{
		return info.GetScore();
	}

	public int GetStrokeCount()
	{
		return info.GetStrokeCount();
	}

	public bool IsOverLimitScore()
	{
		return GetScore() >= Scorerer.LimitScore;
	}
}
