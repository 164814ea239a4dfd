using UnityEngine;

namespace Eagle.UI
{
	/// <summary>
	/// Base of the game's UI scripts: finds the 2D UI camera and loads UI prefabs under a parent.
	/// </summary>
	public class UIBehaviour : MonoBehaviour
	{
		static Transform ui2dCamera;

		/// <summary>
		/// The transform of the camera that draws the "2D UI" layer. The camera found is kept while
		/// it lives; useCache false looks it up again.
		/// </summary>
		public static Transform Find2DUiCamera(bool useCache = true)
		{
			if (!useCache || ui2dCamera == null)
			{
				Camera camera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("2D UI"));
				ui2dCamera = camera != null ? camera.transform : null;
			}
			return ui2dCamera;
		}

		public static GameObject LoadChildUIFromPrefab(Transform parent, GameObject prefab)
		{
			var child = Instantiate(prefab) as GameObject;
			child.transform.parent = parent;
			child.transform.localPosition = prefab.transform.localPosition;
			child.transform.localRotation = prefab.transform.localRotation;
			child.transform.localScale = prefab.transform.localScale;
			return child;
		}

		public static GameObject LoadChildUIFromPath(Transform parent, string path)
		{
			return LoadChildUIFromPrefab(parent, Resources.Load(path) as GameObject);
		}

		protected GameObject LoadChildUI(Transform parent, string path)
		{
			return LoadChildUIFromPath(parent, path);
		}
	}
}
