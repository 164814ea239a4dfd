using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The strokes of a hole, penalties included (stroke numbers count from 1), and the play points
/// they gave.
/// </summary>
public class HoleRecord
{
	readonly HOLE_DATA holeData;
	readonly List<ShotRecord> shotRecords = new List<ShotRecord>();

	public int PlayerFirstMp { get; set; }

	/// <summary>Whether the ball has been on the green in this hole.</summary>
	public bool IsOnGreenOnce { get; private set; }

	public HoleRecord(HOLE_DATA holeData)
	{
		this.holeData = holeData;
	}

	public int StrokeCount
	{
		get { return shotRecords.Count; }
	}

	public int GetScore()
	{
		return StrokeCount - holeData.par;
	}

	public int GetHoleId()
	{
		return holeData.code;
	}

	public void AddShotRecord(ShotRecord record)
	{
		shotRecords.Add(record);
		record.StrokeNumber = shotRecords.Count;
	}

	public void AddPenaltyRecord(ShotRecord record)
	{
		AddShotRecord(record);
	}

	public ShotRecord GetLatestShotRecord()
	{
		return shotRecords.Count == 0 ? null : shotRecords[shotRecords.Count - 1];
	}

	public ShotRecord GetShotRecord(int index)
	{
		return shotRecords[index];
	}

	/// <summary>The shot has been hit: a nice shot off the putter gives its play points, at or under par.</summary>
	public void SetShotRecord(ShotRecord record)
	{
		if (GetScore() <= 0 && record.ShotImpactType == ShotImpactType.NiceShot && !GolfClub.IsPutter(record.GolfClub))
		{
			record.PlayPointList.Add(new PlayPoint(PlayPointType.Shot, PlayPoint.NiceShot));
		}
	}

	/// <summary>
	/// The ball rests: at or under par, the first green and a holed ball give their play points.
	/// </summary>
	public void SetShotResult(ShotRecord record)
	{
		bool onGreen = record.GroundType == GroundType.Green || record.GroundType == GroundType.FairwayGreen;
		if (GetScore() <= 0)
		{
			if (onGreen && !IsOnGreenOnce)
			{
				record.PlayPointList.Add(new PlayPoint(PlayPointType.Result, PlayPoint.GreenOn));
			}
			if (record.GroundType == GroundType.Cup)
			{
				record.PlayPointList.Add(new PlayPoint(PlayPointType.Result, PlayPoint.CupIn));
			}
		}
		IsOnGreenOnce |= onGreen;
	}

	public int GetPlayPoints()
	{
		float points = 0f;
		foreach (var record in shotRecords)
		{
			foreach (var playPoint in record.PlayPointList)
			{
				points += playPoint.Point;
			}
		}
		return Mathf.RoundToInt(points);
	}

	/// <summary>
	/// The hole so far, to resume it: a pending penalty counts its stroke and puts the ball back
	/// where it was played from, else the ball stays where it rests.
	/// </summary>
	public NightmareResumeData.HoleProgressData ToNightmareResumeData(bool isPenalty)
	{
		var latest = GetLatestShotRecord();
		Vector3 position = isPenalty ? latest.ShotPosition : latest.PathData.GetLast().point;
		return new NightmareResumeData.HoleProgressData {
			isOnGreenOnce = IsOnGreenOnce,
			strokeCount = StrokeCount + (isPenalty ? 1 : 0),
			playPoints = GetPlayPoints(),
			groundType = (int)latest.GroundType,
			shotPositionX = position.x,
			shotPositionY = position.y,
			shotPositionZ = position.z,
		};
	}

	/// <summary>Takes a saved hole's strokes and play points; the last stroke holds where the ball is.</summary>
	public void FromNightmareResumeData(NightmareResumeData.HoleProgressData data)
	{
		Restore(data.strokeCount, data.playPoints);
		IsOnGreenOnce = data.isOnGreenOnce;
		var latest = GetLatestShotRecord();
		latest.GroundType = (GroundType)data.groundType;
		latest.ShotPosition = new Vector3((float)data.shotPositionX, (float)data.shotPositionY, (float)data.shotPositionZ);
	}

	public void FromNightmareResumeData(NightmareResumeData.HoleRecordData data)
	{
		Restore(data.strokeCount, data.playPoints);
	}

	void Restore(int strokeCount, int playPoints)
	{
		shotRecords.Clear();
		for (int i = 0; i < strokeCount; i++)
		{
			AddShotRecord(new ShotRecord());
		}
		if (strokeCount > 0)
		{
			shotRecords[0].PlayPointList.Add(new PlayPoint(PlayPointType.Result, "", playPoints));
		}
	}

	/// <summary>
	/// The hole's play as its record for replay battles: the character, its equipment, the green and
	/// wind, and the shots played (penalties are left out; the shots' numbers count them).
	/// </summary>
	public Solleren.Eagle.Network.HolePlayRecordInfo ToInfo(Solleren.Eagle.Network.CharacterInfo characterInfo, Solleren.Eagle.Network.CharacterEquipmentInfo equipmentInfo, string clubName, int holeSetCode, float windAngle, float windVelocity)
	{
		return new Solleren.Eagle.Network.HolePlayRecordInfo
		{
			CharacterId = characterInfo.Id,
			CharacterName = characterInfo.Name,
			CharacterGender = characterInfo.Gender,
			CharacterFirstMp = PlayerFirstMp,
			CharacterEquipmentInfo = equipmentInfo,
			ClubName = clubName,
			MasterHoleSetCode = holeSetCode,
			MasterHoleCode = GetHoleId(),
			CupPosition = GolfCourse.GreenNumber,
			WindDirection = windAngle,
			WindForce = windVelocity,
			ShotRecords = shotRecords.FindAll(record => record.IsPlayerShot).ConvertAll(record => record.ToInfo()),
		};
	}
}
