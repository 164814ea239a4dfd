// Stand-in for NGUI's NGUITools and NGUIMath: adding and removing children, finding parents and cameras, widget bounds.
using UnityEngine;

public static class NGUITools
{
	// A copy of the prefab under the parent, at its origin with unit scale, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	// An object leaves its parent at once, so that a table laid out before the end of the frame no longer counts it.
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T[] found = t.GetComponents<T>();
			if (found.Length > 0) return found[0];
		}
		return null;
	}

	// The first camera that draws the layer, one with a UICamera first.
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		Camera any = null;
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
		{
			if ((cam.cullingMask & mask) == 0) continue;
			if (cam.GetComponents<UICamera>().Length > 0) return cam;
			if (any == null) any = cam;
		}
		return any;
	}
}

public static class NGUIMath
{
	// The corners of the active widgets at and under root, in root's space; false when there are none.
	internal static bool WidgetRect(Transform root, out Vector3 min, out Vector3 max)
	{
		min = max = Vector3.zero;
		bool any = false;
		foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>())
		{
			Vector3 ll = w.LowerLeft;
			foreach (Vector3 corner in new[] { ll, ll + new Vector3(1f, 1f, 0f) })
			{
				Vector3 p = root.InverseTransformPoint(w.transform.TransformPoint(corner));
				min = any ? Vector3.Min(min, p) : p;
				max = any ? Vector3.Max(max, p) : p;
				any = true;
			}
		}
		return any;
	}
}
