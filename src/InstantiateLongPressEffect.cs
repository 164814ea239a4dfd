using UnityEngine;

/// <summary>
/// The effect shown on a button while it is held.
/// </summary>
public class InstantiateLongPressEffect : MonoBehaviour
{
	[SerializeField]
	private GameObject effectPrefab;

	private GameObject effect;

	/// <summary>Shows the effect, made from its prefab the first time.</summary>
	public void Show()
	{
		if (effect == null)
		{
			effect = NGUITools.AddChild(gameObject, effectPrefab);
		}
		effect.SetActive(true);
	}

	public void Hide()
	{
		if (effect != null)
		{
			effect.SetActive(false);
		}
	}
}
