/*
 * Inspector-set descriptions of effects (audio, visual and their delays) keyed by id, and a
 * component that spawns named effect instances from them. Ignite looks up the source, creates a
 * new GameObject carrying an EffectInstance, attaches it to an optional parent and places it at a
 * local position. The overloads default the position to zero and the parent to none.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class EffectSource
{
	[SerializeField]
	private EffectID id;
	[SerializeField]
	private AudioClip audioClip;
	[SerializeField]
	private float audioDelay;
	[SerializeField]
	private GameObject visualEffect;
	[SerializeField]
	private float visualDelay;
	
	public EffectID Id { get { return id; } }
	public AudioClip AudioClip { get { return audioClip; } }
	public float AudioDelay { get { return audioDelay; } }
	public GameObject VisualEffect { get { return visualEffect; } }
	public float VisualDelay { get { return visualDelay; } }
}


public class OneShotEffect : MonoBehaviour
{
	public EffectSource[] effectSources;
	private Dictionary<EffectID, EffectSource> effects;
	
	
	private void Awake()
	{
		// A duplicate Id makes Add throw; an unknown id makes Ignite throw KeyNotFoundException.
		effects = new Dictionary<EffectID,EffectSource>(effectSources.Length);
		for (var i = 0; i < effectSources.Length; i++) {
			effects.Add(effectSources[i].Id, effectSources[i]);
		}
	}
	
	
	public EffectInstance Ignite(EffectID id, Vector3 positon, Transform parent)
	{
		var effect = new GameObject (id + " (Effect Instance)").AddComponent<EffectInstance>();
		effect.EffectSource = effects[id];
		// With a null parent the object stays at the scene root, so positon then acts as a world
		// position.
		Eagle.Extensions.SetParentInitialize(effect.transform, parent);
		// Must follow SetParentInitialize, which zeroes localPosition.
		effect.transform.localPosition = positon;
		return effect;
	}
	
	
	public EffectInstance Ignite(EffectID id, Vector3 positon)
	{
		return Ignite(id, positon, null);
	}


	public EffectInstance Ignite(EffectID id, Transform parent)
	{
		return Ignite(id, Vector3.zero, parent);
	}


	public EffectInstance Ignite(EffectID id)
	{
		return Ignite(id, Vector3.zero);
	}
}
