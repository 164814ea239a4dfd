using System;
using UnityEngine;

/// <summary>
/// The golf ball: where it is played from and the aim, the ground it lies on and the events of its
/// flight. It starts on the course's tee; the golf engine moves it.
/// </summary>
[RequireComponent(typeof(Rigidbody), typeof(Renderer))]
public class BallBehaviour : MonoBehaviour
{
	public event Action<BallBehaviour, Collision, bool> onTouchGround;
	public event Action<BallBehaviour> onEnterHazard;
	public event Action onEnterWater;
	public event Action onEnterLeaf;
	public event Action onEnterWaterFall;
	public event Action onEffectMizukiriSkill;
	public event Action<BallBehaviour> onShotFinished;

	public float BallRadius
	{
		get { return 0.02f; }
	}

	public Vector3 CupPosition { get; set; }

	/// <summary>The aim in degrees from the hole's forward (z), to the right positive.</summary>
	public float ShotAngle { get; set; }

	public Quaternion ShotRotation
	{
		get { return Quaternion.AngleAxis(ShotAngle, Vector3.up); }
	}

	public Vector3 ShotPosition { get; private set; }

	public GroundType GroundType { get; set; }

	/// <summary>The ground the ball rests on, which only a rest or a new shot position changes.</summary>
	public GroundType FixedGroundType { get; private set; }

	/// <summary>The course is flat: the ball always lies level.</summary>
	public Quaternion GroundTilt
	{
		get { return Quaternion.identity; }
	}

	/// <summary>How hard the ball last hit the ground.</summary>
	public float CollisionEnterImpact { get; set; }

	public bool IsTouchGround { get; set; }
	public bool IsShotActive { get; set; }

	/// <summary>Resting on ground that costs a penalty stroke.</summary>
	public bool IsPenalty
	{
		get { return !IsShotActive && GroundTypeHelper.IsPenaltyGround(GroundType); }
	}

	/// <summary>The horizontal distance from where the ball was played.</summary>
	public float ShotDistance
	{
		get { return Horizontal(transform.position - ShotPosition); }
	}

	/// <summary>The horizontal distance to the cup.</summary>
	public float RemainDistance
	{
		get { return Horizontal(CupPosition - transform.position); }
	}

	void Awake()
	{
		SetShotPosition(GolfCourse.Instance.TeePosition);
	}

	/// <summary>Puts the ball where the next shot is played from.</summary>
	public void SetShotPosition(Vector3 position)
	{
		ShotPosition = position;
		transform.position = position;
		Rest(CalcGroundType());
	}

	public GroundType CalcGroundType()
	{
		return GolfCourse.Instance.GetGroundType(transform.position);
	}

	public bool IsCupIn()
	{
		return GroundType == GroundType.Cup;
	}

	public bool IsOnGreen()
	{
		return GroundType == GroundType.Green || GroundType == GroundType.FairwayGreen;
	}

	public bool IsOnTee()
	{
		return GroundType == GroundType.Tee;
	}

	public bool IsOnBunker()
	{
		return GroundTypeHelper.IsBunkerGround(GroundType);
	}

	public bool IsOnCollar()
	{
		return GroundType == GroundType.Collar;
	}

	/// <summary>The ball lands: it takes the ground and tells of the touch, and of water it falls in.</summary>
	public void Land(GroundType ground, float impact)
	{
		IsTouchGround = true;
		GroundType = ground;
		CollisionEnterImpact = impact;
		if (ground == GroundType.Water && onEnterWater != null)
		{
			onEnterWater();
		}
		if (GroundTypeHelper.IsPenaltyGround(ground) && onEnterHazard != null)
		{
			onEnterHazard(this);
		}
		if (onTouchGround != null)
		{
			onTouchGround(this, new Collision { collider = GolfCourse.Instance.GetGroundCollider(ground) }, true);
		}
	}

	/// <summary>The ball comes to rest on the ground.</summary>
	public void Rest(GroundType ground)
	{
		GroundType = ground;
		FixedGroundType = ground;
		IsShotActive = false;
	}

	/// <summary>The shot is over: the ball has rested.</summary>
	public void FinishShot()
	{
		if (onShotFinished != null)
		{
			onShotFinished(this);
		}
	}

	static float Horizontal(Vector3 v)
	{
		return new Vector2(v.x, v.z).magnitude;
	}
}
