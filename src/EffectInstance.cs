/*
 * Plays one effect described by `EffectSource`, which must be set before `Start` runs. `Start`
 * builds the visual effect inactive and schedules this object's destruction unless the visual
 * loops. It then starts two coroutines that play the sound and reveal the visual, each after its
 * delay.
 */
using System.Collections;
using Eagle;
using UnityEngine;

public class EffectInstance : MonoBehaviour
{
	private ParticleRoot visualEffect;

	public EffectSource EffectSource { get; set; }

	private void Start()
	{
		visualEffect = SetupVisualEffect();

		if (IsLoopEffect() == false)
		{
			// Lifetime is the longer of the two tracks. Audio delay 0.2 plus a 1.0 s clip gives
			// 1.2, and visual delay 0.5 plus duration 2 gives 2.5, so destruction comes after 2.5
			// s.
			Destroy(gameObject, GetDestroyTime());
		}

		StartCoroutine("StartSoundEffect");
		StartCoroutine("StartVisualEffect");
	}

	private ParticleRoot SetupVisualEffect()
	{
		if (EffectSource.VisualEffect == null)
		{
			return null;
		}

		var go = Instantiate(EffectSource.VisualEffect) as GameObject;
		if (go == null)
		{
			return null;
		}
		
		visualEffect = go.GetComponent<ParticleRoot>();
		go.transform.SetParentInitialize(transform);
		// Kept inactive so that it does not play until `StartVisualEffect` reaches its delay.
		go.SetActive(false);

		return visualEffect;
	}

	private bool IsLoopEffect()
	{
		return visualEffect != null && visualEffect.IsLoop;
	}

	private float GetDestroyTime()
	{
		var soundTime = EffectSource.AudioDelay;
		if (EffectSource.AudioClip != null)
		{
			soundTime += EffectSource.AudioClip.length;
		}

		var visualTime = EffectSource.VisualDelay;
		if (visualEffect != null)
		{
			visualTime += visualEffect.Duration;
		}

		return Mathf.Max(soundTime, visualTime);
	}

	private IEnumerator StartSoundEffect()
	{
		if (EffectSource.AudioClip == null)
		{
			yield break;
		}

		if (EffectSource.AudioDelay > 0)
		{
			yield return new WaitForSeconds(EffectSource.AudioDelay);
		}

		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.PlayOneShot(EffectSource.AudioClip);
	}

	private IEnumerator StartVisualEffect()
	{
		if (visualEffect == null)
		{
			yield break;
		}

		if (EffectSource.VisualDelay > 0)
		{
			yield return new WaitForSeconds(EffectSource.VisualDelay);
		}

		visualEffect.gameObject.SetActive(true);
	}
}
