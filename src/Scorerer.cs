/*
 * Keeps the score record of one hole and fills its shot records as a shot is set up, played and
 * scored. The usual order is to add a record, fill its shot parameters with SetShotRecord and its
 * outcome with SetShotResult, since those setters and the play-point helpers all write to
 * whichever record is latest. Play points are attached only while the hole score is not above
 * zero, and a flagged consistency check walks the finished records.
 */
using UnityEngine;

public class Scorerer
{
	/// <summary>
	/// A hole score of this value or more counts as over the limit in IsOverLimitScore.
	/// </summary>
	public static readonly int LimitScore = 10;
	private HoleRecord holeRecord;

	public Scorerer(HOLE_DATA holeData)
	{
		this.holeRecord = new HoleRecord(holeData);
	}

	public int GetHoleScore()
	{
		return this.holeRecord.GetScore();
	}

	public HoleRecord GetHoleRecord()
	{
		return this.holeRecord;
	}

	public ShotRecord AddShotRecord()
	{
		ShotRecord record = new ShotRecord();
		this.holeRecord.AddShotRecord(record);
		return record;
	}

	public void AddShotRecord(ShotRecord record)
	{
		this.holeRecord.AddShotRecord(record);
	}

	public ShotRecord SetShotRecord(GolfPlayer player, float power, float impactPoint, float impactRate, ShotImpactType impactType, SHOT_CURVE_DATA curveType, SkillInfo skillInfo, GolfEngine.GroundEffect groundEffect)
	{
		// This fills the latest record, so AddShotRecord has to come first or the previous shot's
		// record is filled instead. Position and angle come from the ball, as set by
		// GolfPlayer.OnPreparePlayerShot and the aiming code.
		ShotRecord record = this.holeRecord.GetLatestShotRecord();
		record.SetPlayerParams(player);
		record.ShotPosition = player.GolfBall.ShotPosition;
		record.ShotAngle = player.GolfBall.ShotAngle;
		record.ShotPower = power;
		record.ShotImpactPoint = impactPoint;
		record.ShotImpactRate = impactRate;
		record.ShotImpactType = impactType;
		record.GolfClub = player.CurrentClub.Club;
		record.ShotCurveType = curveType.shotType;
		record.ShotCurveLevel = curveType.level;
		record.SkillInfo = skillInfo;
		record.EnchantLevel = player.EquipmentInfo.GetEnchantEffectLevel();
		this.holeRecord.SetShotRecord(record);
		return record;
	}

	public ShotRecord AddPenaltyRecord(GroundType groundType)
	{
		ShotRecord record = new ShotRecord();
		this.holeRecord.AddPenaltyRecord(record);
		return record;
	}

	public ShotRecord SetShotResult(BallBehaviour ball)
	{
		ShotRecord record = this.holeRecord.GetLatestShotRecord();
		record.ShotDistance = ball.ShotDistance;
		record.RemainDistance = ball.RemainDistance;
		record.GroundType = ball.GroundType;
		this.holeRecord.SetShotResult(record);
		return record;
	}

	public ShotRecord SetBallSpinPower(Vector2 dir, int power)
	{
		ShotRecord record = this.holeRecord.GetLatestShotRecord();
		record.SpinDirection = dir;
		record.SpinPower = power;
		return record;
	}

	public void AddSkillPlayPoint(SkillInfo skill)
	{
		if (this.IsOverPar())
		{
			return;
		}
		PlayPoint playPoint = skill.GetPlayPoint();
		if (playPoint == null)
		{
			return;
		}
		ShotRecord record = this.holeRecord.GetLatestShotRecord();
		record.PlayPointList.Add(playPoint);
	}

	public PlayPoint AddMpRecoverPlayPoint(GolfPlayer player, PlayPointType type)
	{
		if (this.IsOverPar())
		{
			return null;
		}
		// The gain is measured against the snapshot GolfPlayer.RestoreMP takes, so without a
		// restore since that snapshot nothing is recorded.
		int recoverMp = player.Mp - player.BeforeMp;
		if (recoverMp <= 0)
		{
			return null;
		}
		PlayPoint playPoint = PlayPoint.GetMpRecoverPlayPoint(recoverMp, player.SkillPower, type);
		if (playPoint == null)
		{
			return null;
		}
		ShotRecord record = this.holeRecord.GetLatestShotRecord();
		record.PlayPointList.Add(playPoint);
		return playPoint;
	}

	public bool IsOverPar()
	{
		// Any score above zero counts; zero itself does not.
		return this.GetHoleScore() > 0;
	}

	public bool IsOverLimitScore()
	{
		return this.GetHoleScore() >= LimitScore;
	}

	public ShotRecord GetLatestShotRecord()
	{
		return this.holeRecord.GetLatestShotRecord();
	}

	public void CheckShotRecordConsistency(int characterId, int replayBattleId)
	{
		if (!EnabledFeatures.Instance.IsFeatureEnabled("ShotRecordConsistencyCheck"))
		{
			return;
		}
		ShotRecord teeRecord = holeRecord.GetShotRecord(0);
		ShotRecord latestRecord = holeRecord.GetLatestShotRecord();
		Vector3 lastPosition = teeRecord.ShotPosition;
		// Each checked shot must start within 1 unit of where the previous checked shot ended;
		// comparing the squared length with 1.0 avoids a square root. Penalty-ground and
		// non-player records are skipped and leave the reference point where it was.
		for (int i = 1; i <= latestRecord.StrokeNumber; ++i)
		{
			ShotRecord shotRecord = holeRecord.GetShotRecord(i);
			if (GroundTypeHelper.IsPenaltyGround(shotRecord.GroundType) || !shotRecord.IsPlayerShot)
			{
				continue;
			}
			float sqrDistance = (shotRecord.ShotPosition - lastPosition).sqrMagnitude;
			if (sqrDistance > 1.0f)
			{
				var message = string.Format("ShotRecordConsistencyCheck CharacterId:{0}, ReplayBattleId:{1}, HoleCode:{2}, ShotNumber:{3}",
					characterId,
					replayBattleId,
					holeRecord.GetHoleId(),
					shotRecord.StrokeNumber);
				Debug.LogWarning(message);
			}
			// The reference point moves to the last point of this shot's recorded path.
			lastPosition = shotRecord.PathData.GetLast().point;
		}
	}
}
