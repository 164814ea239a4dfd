/*
 * Holds everything about one stroke and converts it to and from two saved forms. ToInfo and
 * FromInfo exchange the server's ShotRecordInfo. ToNightmareResumeData and FromNightmareResumeData
 * keep only the inputs needed to play a stroke again when a nightmare stage resumes. The
 * constructor creates the path and the play-point list, so neither is null on a new record.
 */
using System.Collections.Generic;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// One stroke of a hole: how it was played, where the ball went and the play points it gave. A
/// penalty stroke is a record that the player did not play.
/// </summary>
public class ShotRecord
{
	public int StrokeNumber { get; set; }
	public bool IsPlayerShot { get; set; }
	/// <summary>The ground the ball was played from.</summary>
	public GroundType LieType { get; set; }
	public Vector3 ShotPosition { get; set; }
	public float ShotAngle { get; set; }
	public float ShotPower { get; set; }
	public float ShotImpactPoint { get; set; }
	public float ShotImpactRate { get; set; }
	public ShotImpactType ShotImpactType { get; set; }
	public GolfClubEnum GolfClub { get; set; }
	public int ShotCurveType { get; set; }
	public int ShotCurveLevel { get; set; }
	public SkillInfo SkillInfo { get; set; }
	public int EnchantLevel { get; set; }
	public Vector2 SpinDirection { get; set; }
	public int SpinPower { get; set; }
	public float ShotDistance { get; set; }
	public float RemainDistance { get; set; }
	/// <summary>The ground the ball came to rest on.</summary>
	public GroundType GroundType { get; set; }
	public RecordedShot PathData { get; set; }
	public List<PlayPoint> PlayPointList { get; private set; }

	public ShotRecord()
	{
		PathData = new RecordedShot();
		PlayPointList = new List<PlayPoint>();
	}

	/// <summary>Marks the record as the player's shot from where the ball lies.</summary>
	public void SetPlayerParams(GolfPlayer player)
	{
		// Reads the ball's ground at the moment of the call, so the lie is wherever the ball sits
		// then.
		IsPlayerShot = true;
		LieType = player.GolfBall.GroundType;
	}

	public List<PlayPoint> GetPlayPoints(PlayPointType type)
	{
		return PlayPointList.FindAll(point => point.Type == type);
	}

	public ShotRecordInfo ToInfo()
	{
		// ToInfo leaves out ShotPosition, the two distances, ShotImpactType, EnchantLevel and the
		// play points. A null skill and an empty one both send code 0, but only a null skill sends
		// level 0.
		return new ShotRecordInfo {
			ShotNumber = StrokeNumber,
			ClubType = (int)GolfClub,
			LieType = (int)LieType,
			ShotDirection = ShotAngle,
			ShotPower = ShotPower,
			ShotImpact = ShotImpactPoint,
			ShotImpactRate = ShotImpactRate,
			ShotCurveType = ShotCurveType,
			ShotCurveLevel = ShotCurveLevel,
			SkillCode = SkillInfo == null || SkillInfo.IsEmpty ? 0 : SkillInfo.Data.code,
			SkillLevel = SkillInfo == null ? 0 : SkillInfo.Level,
			SpinDirection = SpinDirection,
			SpinPower = SpinPower,
			GroundType = (int)GroundType,
			RecordShot = PathData,
		};
	}

	public static ShotRecord FromInfo(ShotRecordInfo info)
	{
		// Every record read back is marked as the player's own shot. Its path needs at least one
		// point, since the start position is read from PointList[0].
		return new ShotRecord {
			StrokeNumber = info.ShotNumber,
			IsPlayerShot = true,
			GolfClub = (GolfClubEnum)info.ClubType,
			LieType = (GroundType)info.LieType,
			ShotPosition = info.GetRecordShot().PointList[0].point,
			ShotAngle = (float)info.ShotDirection,
			ShotPower = (float)info.ShotPower,
			ShotImpactPoint = (float)info.ShotImpact,
			ShotImpactRate = (float)info.ShotImpactRate,
			ShotCurveType = info.ShotCurveType,
			ShotCurveLevel = info.ShotCurveLevel,
			SkillInfo = SkillInfo.Create(info),
			SpinDirection = info.SpinDirection,
			SpinPower = info.SpinPower,
			GroundType = (GroundType)info.GroundType,
			PathData = info.GetRecordShot(),
		};
	}

	public NightmareResumeData.ShotRecordData ToNightmareResumeData()
	{
		// Stores the curve's table code instead of its type and level, and needs a table row for
		// that pair. Spin, position and path are not part of this form.
		return new NightmareResumeData.ShotRecordData {
			clubType = (int)GolfClub,
			curveId = MasterDataManager.Instance.Get<ShotCurveTable>().Get(ShotCurveType, ShotCurveLevel).code,
			skillCode = SkillInfo == null || SkillInfo.IsEmpty ? 0 : SkillInfo.Data.code,
			skillLevel = SkillInfo == null ? 0 : SkillInfo.Level,
			shotAngle = ShotAngle,
			shotPower = ShotPower,
			shotImpactPoint = ShotImpactPoint,
			shotImpactRate = ShotImpactRate,
		};
	}

	/// <summary>Takes the saved shot's play, to be played again as it was.</summary>
	public void FromNightmareResumeData(NightmareResumeData.ShotRecordData data)
	{
		// The code maps back to type and level through the same table. Only the shot inputs are
		// overwritten; position, path, spin, distances and IsPlayerShot keep their current values.
		var curve = MasterDataManager.Instance.Get<ShotCurveTable>().Get(data.curveId);
		GolfClub = (GolfClubEnum)data.clubType;
		ShotCurveType = curve.shotType;
		ShotCurveLevel = curve.level;
		SkillInfo = SkillInfo.Create(data.skillCode, data.skillLevel);
		ShotAngle = (float)data.shotAngle;
		ShotPower = (float)data.shotPower;
		ShotImpactPoint = (float)data.shotImpactPoint;
		ShotImpactRate = (float)data.shotImpactRate;
	}
}
