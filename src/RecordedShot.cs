using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A shot's path: the ball's positions with their times from the impact, and the time it first
/// touched the ground.
/// </summary>
public class RecordedShot
{
	public class TimePoint
	{
		public Vector3 point;
		public float time;
	}

	public List<TimePoint> PointList { get; private set; }
	public float TimeToLanding { get; set; }

	public RecordedShot()
	{
		PointList = new List<TimePoint>();
	}

	public void Add(Vector3 point, float time)
	{
		PointList.Add(new TimePoint { point = point, time = time });
	}

	public TimePoint GetLast()
	{
		return PointList[PointList.Count - 1];
	}

	/// <summary>The index of the first point within the last seconds of the path.</summary>
	public int GetLastTimeIndex(float remainTime)
	{
		float from = GetLast().time - remainTime;
		return Mathf.Max(0, PointList.FindIndex(p => p.time >= from));
	}
}
