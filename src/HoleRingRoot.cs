using System;
using UnityEngine;

/// <summary>
/// The rings of a hole: tells when the ball flies through one.
/// </summary>
public class HoleRingRoot : MonoBehaviour
{
	public event Action<HoleRing> onHitHoleRing;

	public void HideByScore(int score)
	{
		foreach (var ring in GetComponentsInChildren<HoleRing>(true))
		{
			ring.gameObject.SetActive(score <= ring.score);
		}
	}

	void Update()
	{
		var player = GolfEngine.Player;
		if (player == null || !player.GolfBall.IsShotActive)
		{
			return;
		}
		foreach (var ring in GetComponentsInChildren<HoleRing>())
		{
			if (!ring.IsHit && (ring.transform.position - player.BallPosition).magnitude <= ring.radius)
			{
				ring.IsHit = true;
				if (onHitHoleRing != null)
				{
					onHitHoleRing(ring);
				}
			}
		}
	}

	/// <summary>The number of rings the ball has flown through.</summary>
	public int HitNum()
	{
		return System.Array.FindAll(GetComponentsInChildren<HoleRing>(), ring => ring.IsHit).Length;
	}

	public int GetRingNum()
	{
		return GetComponentsInChildren<HoleRing>().Length;
	}

	public bool IsHitAllRings()
	{
		return HitNum() == GetRingNum();
	}
}
