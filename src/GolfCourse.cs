using System;
using System.Collections.Generic;
using Eagle;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// A hole's course, from its course bundle: the flat ground of rectangles of each ground type, the
/// tee, the cup of each green (a green lies round its cup, the collar round the green) and the
/// points that lead the shots along the hole. Outside every rectangle is out of bounds.
/// </summary>
public class GolfCourse : MonoBehaviour
{
	[Serializable]
	public class Ground
	{
		public GroundType type;
		public float x;
		public float z;
		public float width;
		public float length;

		public bool Contains(Vector3 point)
		{
			return Mathf.Abs(point.x - x) <= width / 2 && Mathf.Abs(point.z - z) <= length / 2;
		}
	}

	/// <summary>Each course bundle holds this many greens, Green01 on.</summary>
	public const int GreenCount = 2;

	const float collarWidth = 2f;

	public static GolfCourse Instance { get; private set; }
	public static Vector3 CupPosition { get; private set; }
	public static bool IsHardMode { get; private set; }
	public static int GreenNumber { get; private set; }

	[SerializeField] private Vector3 teePosition;
	[SerializeField] private List<Vector3> cupPositions = new List<Vector3>();
	[SerializeField] private float greenRadius;
	[SerializeField] private List<Ground> grounds = new List<Ground>();
	[SerializeField] private List<ShotPathPointData> shotPathPoints = new List<ShotPathPointData>();

	private bool isGreenActive;

	public Vector3 TeePosition
	{
		get { return teePosition; }
	}

	public Transform resultDirect { get; private set; }

	/// <summary>The green of the hole's play, else one of the course's greens at random.</summary>
	public static void RandomizeGreenNumber()
	{
		var holeInfo = SharedObjectManager.Get<CharacterHoleInfo>();
		GreenNumber = holeInfo.GreenType ?? UnityEngine.Random.Range(1, GreenCount + 1);
	}

	void Awake()
	{
		Instance = this;
	}

	public void Setup(GameObject greenObject, GameObject shotPathObject)
	{
		CupPosition = cupPositions[GreenNumber - 1];
		IsHardMode = SharedObjectManager.Get<CharacterHoleInfo>().GetHoleData().IsHard();
		Place(greenObject, CupPosition);
		Place(shotPathObject, Vector3.zero);
	}

	/// <summary>The place where the result is shown, by the cup.</summary>
	public void SetupResultDirect(GameObject resultDirectObject)
	{
		resultDirect = Place(resultDirectObject, CupPosition).transform;
	}

	GameObject Place(GameObject prefab, Vector3 position)
	{
		var placed = (GameObject)Instantiate(prefab, position, Quaternion.identity);
		placed.transform.parent = transform;
		return placed;
	}

	/// <summary>The green's slope view shows while the putter is in hand.</summary>
	public void ActivateGreen(bool isPutter)
	{
		isGreenActive = isPutter;
	}

	public GroundType GetColliderGroundType(Collider collider)
	{
		return GroundTypeHelper.GetByName(collider.name);
	}

	/// <summary>The ground at the point: the green, its collar, else the smallest rectangle there.</summary>
	public GroundType GetGroundType(Vector3 point)
	{
		float toCup = Horizontal(point - CupPosition).magnitude;
		if (toCup <= greenRadius)
		{
			return GroundType.Green;
		}
		if (toCup <= greenRadius + collarWidth)
		{
			return GroundType.Collar;
		}
		Ground found = null;
		foreach (var ground in grounds)
		{
			if (ground.Contains(point) && (found == null || ground.width * ground.length < found.width * found.length))
			{
				found = ground;
			}
		}
		return found == null ? GroundType.OutOfBound : found.type;
	}

	/// <summary>The collider of a ground type, which a ball touching that ground hits.</summary>
	public Collider GetGroundCollider(GroundType type)
	{
		var ground = transform.Find(type.ToString());
		if (ground == null)
		{
			ground = new GameObject(type.ToString(), typeof(BoxCollider)).transform;
			ground.parent = transform;
		}
		return ground.GetComponent<Collider>();
	}

	/// <summary>
	/// Where a shot of the player's longest club that the lie allows should go: the cup when it
	/// reaches it, else the furthest-on point of the hole that it reaches, else as far towards
	/// the cup as it carries.
	/// </summary>
	public static Vector3 GetShotPathPoint(ClubSet clubSet, BallBehaviour ball)
	{
		Vector3 origin = ball.transform.position;
		Vector3 toCup = Horizontal(CupPosition - origin);
		bool excludeWood = ball.IsOnBunker() || ball.IsOnGreen();
		bool excludePutter = ball.IsOnTee() || ball.IsOnBunker();
		float reach = 0f;
		foreach (var club in clubSet.GetList(excludePutter, excludeWood))
		{
			reach = Mathf.Max(reach, club.Distance);
		}
		if (ball.IsOnGreen() || toCup.magnitude <= reach)
		{
			return CupPosition;
		}
		ShotPathPointData best = null;
		foreach (var point in Instance.shotPathPoints)
		{
			bool onward = Horizontal(CupPosition - point.Position).magnitude < toCup.magnitude;
			if (onward && point.IsReachable(origin, reach) && (best == null || point.Priority > best.Priority))
			{
				best = point;
			}
		}
		if (best != null)
		{
			return best.Position;
		}
		return GolfEngine.AdjustToGround(origin + toCup.normalized * reach);
	}

	static Vector3 Horizontal(Vector3 v)
	{
		return new Vector3(v.x, 0f, v.z);
	}
}
