/*
 * Attaches shot effects to the ball as its message handlers fire. `OnShoot` spawns trails and
 * particles by club and impact, and `OnShotFinished` and `OnBallFirstTouchGround` later destroy or
 * detach them. Effects are parented under the ball found in `Start`, so none can be spawned before
 * `Start`.
 */
using System.Collections;
using Eagle;
using UnityEngine;

public class GolfBallEffect : MonoBehaviour
{
	[SerializeField] private GameObject recoverMpPrefab;
	[SerializeField] private GameObject trailCommonPrefab;
	[SerializeField] private GameObject trailNiceShotPrefab;
	[SerializeField] private GameObject trailPuttingPrefab;
	[SerializeField] private GameObject particlePrefab;

	private BallBehaviour golfBall;
	private GameObject trailCommon;
	private GameObject trailNiceShot;
	private GameObject trailPutting;
	private GameObject particle;

	void Start()
	{
		golfBall = GetComponent<BallBehaviour>();
	}

	public IEnumerator PlayRecoverMpEffect()
	{
		InstantiateEffect(recoverMpPrefab);
		// The wait lets a caller that yields this coroutine pause for the effect.
		yield return new WaitForSeconds(0.6f);
	}

	void OnShoot(ShotRecord record)
	{
		if (GolfClub.IsPutter(record.GolfClub) == false)
		{
			trailCommon = InstantiateEffect(trailCommonPrefab);
		}
		else
		{
			trailPutting = InstantiateEffect(trailPuttingPrefab);
		}

		if (record.ShotImpactType == ShotImpactType.NiceShot)
		{
			var isWood = GolfClub.IsWood(record.GolfClub);
			// A nice shot with a wood or any iron adds the nice-shot trail; only woods or long
			// irons add the particle.
			if (isWood || GolfClub.IsIron(record.GolfClub))
			{
				trailNiceShot = InstantiateEffect(trailNiceShotPrefab);
			}

			if (isWood || GolfClub.IsLongIron(record.GolfClub))
			{
				particle = InstantiateEffect(particlePrefab);
			}
		}
	}

	void OnShotFinished()
	{
		if (trailCommon != null)
		{
			Destroy(trailCommon.gameObject);
		}

		if (trailNiceShot != null)
		{
			Destroy(trailNiceShot.gameObject);
		}

		if (trailPutting != null)
		{
			// Clearing the parent leaves the putting trail where it is in the world instead of
			// following the ball.
			trailPutting.transform.parent = null;
		}
	}

	void OnBallFirstTouchGround()
	{
		if (particle != null)
		{
			Destroy(particle.gameObject);
		}

		if (trailNiceShot != null)
		{
			trailNiceShot.transform.parent = null;
		}
	}

	private GameObject InstantiateEffect(GameObject effect)
	{
		var go = Instantiate(effect) as GameObject;
		go.transform.SetParentInitialize(golfBall.transform);
		return go;
	}
}
