/*
 * Instantiates the serialized prefab at the scene root as soon as this component wakes.
 */
using UnityEngine;

public class InstantiatePrefab : MonoBehaviour
{
	[SerializeField]
	private GameObject prefab;

	private void Awake()
	{
		Object.Instantiate(prefab);
	}
}
