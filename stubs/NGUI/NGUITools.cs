// Stand-in for NGUI's NGUITools and NGUIMath: adding and removing children, finding parents and cameras, widget bounds.
using System;
using UnityEngine;

using Object = UnityEngine.Object;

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

	// The camera of the UI camera on that layer, else of the first UI camera.
	public static Camera FindCameraForLayer(int layer)
	{
		UICamera found = UICamera.s_live.Find(c => c.gameObject.layer == layer);
		if (found == null && UICamera.s_live.Count > 0) found = UICamera.s_live[0];
		return found != null ? found.GetComponent<Camera>() : null;
	}
}

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform root)
	{
		Vector3 min, max;
		if (!WidgetRect(root, out min, out max)) return new Bounds(Vector3.zero, Vector3.zero);
		return new Bounds((min + max) * 0.5f, max - min);
	}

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
				min = any ? new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z)) : p;
				max = any ? new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z)) : p;
				any = true;
			}
		}
		return any;
	}
}
