// Stand-in for the maker's UI library (Solleren.UI): adding a prefab's copy as a child of a game object.
using UnityEngine;

namespace Solleren.UI
{
	public static class GameObjectExtensions
	{
		public static GameObject AddChild(this GameObject parent, GameObject prefab)
		{
			GameObject child = (GameObject)Object.Instantiate(prefab);
			Transform t = child.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			child.layer = parent.layer;
			return child;
		}
	}
}
