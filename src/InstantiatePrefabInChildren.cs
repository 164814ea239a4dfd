/*
 * On Start, creates the serialized prefab as a child of this object through NGUITools.
 */
using UnityEngine;

public class InstantiatePrefabInChildren : MonoBehaviour
{
	[SerializeField]
	private GameObject prefab;

	private void Start()
	{
		NGUITools.AddChild(base.gameObject, prefab);
	}
}
