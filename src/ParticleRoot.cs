using UnityEngine;
using System.Linq;

public class ParticleRoot : MonoBehaviour
{
	[SerializeField] private float duration;

	private ParticleSystem[] particles;

	public float Duration { get { return duration; } }

	public bool IsLoop { get; private set; }

	void Awake()
	{
		particles = GetComponentsInChildren<ParticleSystem>();
		IsLoop = particles.Any(p => p.loop);
		// A looping effect with no positive duration is never scheduled for destruction and stays
		// alive; otherwise the whole object is destroyed after duration seconds.
		if (!IsLoop || duration > 0)
		{
			Destroy(gameObject, duration);
		}
		// A non-looping effect with a duration of zero or less is destroyed with no delay, so this
		// is reported.
		if (!IsLoop && duration <= 0)
		{
			Debug.LogError(name + ": Particle duration is 0");
		}
	}
}
