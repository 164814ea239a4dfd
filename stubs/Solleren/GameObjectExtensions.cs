// Stand-in for the maker's UI library (Solleren.UI): adding a prefab's copy as a child of a game object.
using UnityEngine;

namespace Solleren.UI
{
	public static class GameObjectExtensions
	{
		public static GameObject AddChild(this GameObject parent, GameObject prefab)
		{
			return NGUITools.AddChild(parent, prefab);
		}
	}
}
