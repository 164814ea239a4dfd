using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The golf of the golf course: the shot's parameters from the gauge, how well the ball is hit,
/// and the ball's flight. A shot carries where the club's distance table puts it for the power
/// and the curve, turned by the impact's error and carried by the wind; it rolls on by the ground
/// and the spin. A ball rolling past the cup close enough falls in.
/// </summary>
public class GolfEngine : MonoBehaviour
{
	/// <summary>What the lie does to a shot: the share of its power that it keeps.</summary>
	public class GroundEffect
	{
		public float PowerRate { get; private set; }

		public static GroundEffect Of(GolfPlayer player)
		{
			var ball = player.GolfBall;
			float rate = 1f;
			if (ball.GroundType == GroundType.Rough)
			{
				rate = 0.9f;
			}
			else if (ball.IsOnBunker() && !player.IsBunkerAdvantageClub)
			{
				rate = 0.7f;
			}
			return new GroundEffect { PowerRate = rate };
		}
	}

	/// <summary>On the green this close to the cup, the next putt is played for the player.</summary>
	public const float AutoPuttingDistance = 1f;
	/// <summary>A rolling ball that passes this close to the cup falls in...</summary>
	public const float CupInRange = 0.1f;
	/// <summary>...unless it would roll on this far past it.</summary>
	public const float CupInOverRun = 1.5f;
	/// <summary>The turn of a hit outside the nice-shot range, in degrees for a whole gauge.</summary>
	const float impactErrorAngle = 30f;
	/// <summary>How far the wind carries the ball, in metres a second for each unit of its velocity.</summary>
	const float windDrift = 0.3f;
	/// <summary>How far the ball rolls for each unit of spin power (top spin on, back spin back).</summary>
	const float spinRoll = 1.5f;

	public static GolfEngine Instance { get; private set; }
	public static Scorerer Scorerer { get; set; }
	public static GolfPlayer Player { get; set; }
	public static float WindVelocity { get; set; }
	public static Vector3 WindDirection { get; set; }

	public static event Action<ShotRecord> onShoot;
	public static event Action<ShotRecord> onShotFinished;

	static IBallSpin ballSpin;
	static float shotPower;
	static SHOT_CURVE_DATA shotCurve;
	static float shotImpact;
	static float shotImpactRate;

	/// <summary>The flick on the spin pad during the flight sets the shot's spin.</summary>
	public static IBallSpin BallSpin
	{
		get { return ballSpin; }
		set
		{
			ballSpin = value;
			ballSpin.onFlick += (direction, power) => Scorerer.SetBallSpinPower(direction, power);
		}
	}

	/// <summary>Whether the line of the shot is shown.</summary>
	public bool IsShotGuideEnabled { get; private set; }

	/// <summary>A new engine for a hole; the listeners of the last hole's engine go.</summary>
	public static void Initialize(int courseCode)
	{
		onShoot = null;
		onShotFinished = null;
		Scorerer = null;
		Player = null;
		ballSpin = null;
		WindVelocity = 0f;
		WindDirection = Vector3.forward;
		Instance = new GameObject("GolfEngine").AddComponent<GolfEngine>();
	}

	/// <summary>When the ball rests, its result goes in the score and the shot is finished.</summary>
	public static void SetEventListner(BallBehaviour ball)
	{
		ball.onShotFinished += b => {
			var record = Scorerer.SetShotResult(b);
			if (onShotFinished != null)
			{
				onShotFinished(record);
			}
		};
	}

	public static void SetShotParam(float power, SHOT_CURVE_DATA curve, float position)
	{
		SetShotParam(power, curve, position, Mathf.Clamp01(1f - Mathf.Abs(position)));
	}

	public static void SetShotParam(double power, SHOT_CURVE_DATA curve, double impact, double rate)
	{
		shotPower = (float)power;
		shotCurve = curve;
		shotImpact = (float)impact;
		shotImpactRate = (float)rate;
	}

	public static float GetNiceShotRange(GolfPlayer player)
	{
		var club = player.CurrentClub;
		float range = player.GolfBall.IsOnBunker() && !player.IsBunkerAdvantageClub ? club.NiceShotRangeOnBunker : club.NiceShotRange;
		return range + player.AdditionalNiceShotRange;
	}

	public static ShotImpactType GetShotImpactType(GolfPlayer player, double position)
	{
		float range = GetNiceShotRange(player);
		float error = Mathf.Abs((float)position);
		if (error <= range)
		{
			return ShotImpactType.NiceShot;
		}
		return error <= range * 2 ? ShotImpactType.Good : ShotImpactType.Miss;
	}

	public static void Shoot(GolfPlayer player)
	{
		var groundEffect = GroundEffect.Of(player);
		var type = GetShotImpactType(player, shotImpact);
		var record = Scorerer.SetShotRecord(player, shotPower, shotImpact, shotImpactRate, type, shotCurve, player.UseSkill, groundEffect);
		Instance.Fly(player, record, shotPower * groundEffect.PowerRate, shotCurve, false);
	}

	/// <summary>The putt of a ball by the cup, played for the player: straight in.</summary>
	public static void AutoPut(GolfPlayer player)
	{
		var groundEffect = GroundEffect.Of(player);
		float power = player.CurrentClub.GetShotPower(player.GolfBall.RemainDistance);
		var straight = SHOT_CURVE_DATA.Straight;
		var record = Scorerer.SetShotRecord(player, power, 0f, 1f, ShotImpactType.NiceShot, straight, player.UseSkill, groundEffect);
		Instance.Fly(player, record, power, straight, true);
	}

	public static bool NextShotIsAutoPutting(BallBehaviour ball)
	{
		return ball.IsOnGreen() && ball.RemainDistance < AutoPuttingDistance;
	}

	/// <summary>Off the green, with the cup within a full pitching wedge.</summary>
	public static bool IsApproachShot(BallBehaviour ball)
	{
		return !ball.IsOnGreen() && ball.RemainDistance <= Player.ClubSet.Get(GolfClubEnum.PitchingWedge).Distance;
	}

	/// <summary>The point on the ground below or above: the course is flat at height 0.</summary>
	public static Vector3 AdjustToGround(Vector3 position)
	{
		return new Vector3(position.x, 0f, position.z);
	}

	/// <summary>A ball resting on penalty ground costs a stroke and goes back where it was played from.</summary>
	public static void CheckPenalty(BallBehaviour ball)
	{
		if (!ball.IsPenalty)
		{
			return;
		}
		var record = Scorerer.AddPenaltyRecord(ball.GroundType);
		record.GroundType = ball.GroundType;
		record.ShotPosition = ball.ShotPosition;
		ball.SetShotPosition(ball.ShotPosition);
	}

	public void SetShotGuideEnable(bool enable, GolfPlayer player)
	{
		IsShotGuideEnabled = enable;
	}

	void Fly(GolfPlayer player, ShotRecord record, float power, SHOT_CURVE_DATA curve, bool holeOut)
	{
		player.GolfBall.IsShotActive = true;
		player.GolfBall.IsTouchGround = false;
		if (onShoot != null)
		{
			onShoot(record);
		}
		StartCoroutine(Flight(player, record, power, curve, holeOut));
	}

	IEnumerator Flight(GolfPlayer player, ShotRecord record, float power, SHOT_CURVE_DATA curve, bool holeOut)
	{
		var ball = player.GolfBall;
		var club = player.CurrentClub;
		Vector3 start = ball.ShotPosition;
		Vector3 carry = ball.ShotRotation * club.GetShotDistance(power, curve.code);
		Vector3 landing = start;
		float time = 0f;
		if (!club.IsPutter())
		{
			// The carry: a hit outside the nice-shot range turns the ball, less for a player of
			// more control; the wind carries it while it flies.
			float error = Mathf.Abs(record.ShotImpactPoint) - GetNiceShotRange(player);
			float yaw = Mathf.Sign(record.ShotImpactPoint) * Mathf.Max(0f, error) * impactErrorAngle / (1f + player.Control / 100f);
			carry = Quaternion.AngleAxis(yaw, Vector3.up) * carry;
			float airTime = 1.5f + carry.magnitude / 50f;
			landing = AdjustToGround(start + carry + WindDirection * WindVelocity * airTime * windDrift);
			float height = carry.magnitude / 4f * Mathf.Tan(club.Loft * Mathf.Deg2Rad);
			while (time < airTime)
			{
				yield return null;
				time = Mathf.Min(airTime, time + Time.deltaTime);
				float t = time / airTime;
				ball.transform.position = Vector3.Lerp(start, landing, t) + Vector3.up * height * 4f * t * (1f - t);
			}
			ball.Land(GolfCourse.Instance.GetGroundType(landing), carry.magnitude / airTime);
		}
		else
		{
			ball.IsTouchGround = true;
		}

		// The roll, along the shot from where it landed: a putt rolls its whole length.
		var ground = GolfCourse.Instance.GetGroundType(landing);
		Vector3 along = new Vector3(carry.x, 0f, carry.z).normalized;
		float roll = club.IsPutter() ? carry.magnitude : carry.magnitude * RollRate(ground) + record.SpinDirection.y * record.SpinPower * spinRoll;
		if (GroundTypeHelper.IsPenaltyGround(ground) || RollRate(ground) == 0f)
		{
			roll = 0f;
		}
		Vector3 rest = landing + along * roll;
		bool cupIn = holeOut || PassesCup(landing, rest);
		if (cupIn)
		{
			rest = GolfCourse.CupPosition;
		}
		float rollTime = 0.5f + Mathf.Abs(roll) / 4f;
		float rolled = 0f;
		while (rolled < rollTime && roll != 0f)
		{
			yield return null;
			rolled = Mathf.Min(rollTime, rolled + Time.deltaTime);
			float t = rolled / rollTime;
			ball.transform.position = Vector3.Lerp(landing, rest, t * (2f - t));
		}
		ball.transform.position = rest;
		yield return null;
		ball.Rest(cupIn ? GroundType.Cup : ball.CalcGroundType());
		ball.FinishShot();
	}

	/// <summary>The share of its carry that a ball rolls on the ground; 0 where it stops dead.</summary>
	static float RollRate(GroundType ground)
	{
		switch (ground)
		{
		case GroundType.Tee:
		case GroundType.Fairway:
		case GroundType.FairwayGreen:
			return 0.1f;
		case GroundType.Green:
			return 0.08f;
		case GroundType.Collar:
			return 0.06f;
		case GroundType.Rough:
			return 0.03f;
		}
		return 0f;
	}

	/// <summary>Whether a roll from one point to the other passes close to the cup and not far past it.</summary>
	static bool PassesCup(Vector3 from, Vector3 to)
	{
		Vector3 roll = to - from;
		roll.y = 0f;
		Vector3 toCup = GolfCourse.CupPosition - from;
		toCup.y = 0f;
		if (roll.sqrMagnitude == 0f)
		{
			return toCup.magnitude <= CupInRange;
		}
		float along = Vector3.Dot(toCup, roll.normalized);
		float aside = (toCup - roll.normalized * along).magnitude;
		return along >= 0f && along <= roll.magnitude + CupInRange && aside <= CupInRange && roll.magnitude - along <= CupInOverRun;
	}
}
