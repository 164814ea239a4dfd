// Stand-in for NGUI's layout: tables, grids, draggable panels, springs, root, anchor and stretch, by setting transforms.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public int columns;
	public bool sorted;
	public bool hideInactive;
	public bool repositionNow;
	List<Transform> m_children = new List<Transform>();

	// The children that it lays out, read when first asked and again by each Reposition.
	public List<Transform> children
	{
		get
		{
			if (m_children.Count == 0) Collect();
			return m_children;
		}
	}

	void Start() { Reposition(); }

	void LateUpdate()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	// Lays the children out from the top left, each by the size of its widgets, columns to a row (0: one row).
	public void Reposition()
	{
		Collect();
		float x = 0f, y = 0f, rowHeight = 0f;
		int column = 0;
		foreach (Transform t in m_children)
		{
			Vector3 min, max;
			NGUIMath.WidgetRect(t, out min, out max);
			Vector3 s = t.localScale;
			t.localPosition = new Vector3(x - min.x * s.x, -y - max.y * s.y, t.localPosition.z);
			x += (max.x - min.x) * s.x;
			rowHeight = Mathf.Max(rowHeight, (max.y - min.y) * s.y);
			if (columns > 0 && ++column >= columns)
			{
				column = 0;
				x = 0f;
				y += rowHeight;
				rowHeight = 0f;
			}
		}
	}

	void Collect()
	{
		m_children.Clear();
		foreach (Transform t in transform)
			if (!hideInactive || t.gameObject.activeSelf) m_children.Add(t);
		if (sorted) m_children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool sorted;
	public bool repositionNow;

	void Start() { Reposition(); }

	void LateUpdate()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	// Puts the active children in a row, one cell apart.
	public void Reposition()
	{
		var list = new List<Transform>();
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf) list.Add(t);
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < list.Count; i++) list[i].localPosition = new Vector3(cellWidth * i, 0f, list[i].localPosition.z);
	}
}

public class UIScrollBar : MonoBehaviour { }

// Scrolls its content by moving itself and its panel's clip the other way, so the clip stays put on screen.
[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;
	// Where ResetPosition puts the view over the content: 0 is the left or top edge, 1 the right or bottom one.
	public Vector2 relativePositionOnReset;
	UIScrollBar m_verticalScrollBar;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	// The rectangle of the widgets under the panel, in its space.
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform); } }

	// A bar beside the panel, made on first use as no scene file sets one.
	public UIScrollBar verticalScrollBar
	{
		get
		{
			if (m_verticalScrollBar == null)
			{
				var bar = new GameObject("Vertical Scroll Bar");
				bar.transform.parent = transform.parent;
				m_verticalScrollBar = bar.AddComponent<UIScrollBar>();
			}
			return m_verticalScrollBar;
		}
	}

	// A finger on the contents: its lifting springs the view back within the bounds and ends the drag.
	public void Press(bool pressed)
	{
		if (!pressed) RestrictWithinBounds(false);
		if (!pressed && onDragFinished != null) onDragFinished();
	}

	// The contents follow the finger.
	public void Drag(Vector2 delta)
	{
		MoveView(-delta.x, -delta.y);
	}

	public void ResetPosition()
	{
		Vector3 min, max;
		if (!NGUIMath.WidgetRect(transform, out min, out max)) return;
		foreach (SpringPanel spring in GetComponents<SpringPanel>()) spring.enabled = false;
		Vector4 c = panel.clipRange;
		float x = min.x + c.z * 0.5f + (max.x - min.x - c.z) * relativePositionOnReset.x;
		float y = max.y - c.w * 0.5f - (max.y - min.y - c.w) * relativePositionOnReset.y;
		MoveView(x - c.x, y - c.y);
	}

	// Brings the clip back over the content (its top left edge when the content is smaller), now or by a spring.
	public void RestrictWithinBounds(bool instant)
	{
		Vector3 min, max;
		if (!NGUIMath.WidgetRect(transform, out min, out max)) return;
		Vector4 c = panel.clipRange;
		float left = c.x - c.z * 0.5f, right = c.x + c.z * 0.5f, top = c.y + c.w * 0.5f, bottom = c.y - c.w * 0.5f;
		float dx = 0f, dy = 0f;
		if (c.z >= max.x - min.x || left < min.x) dx = min.x - left;
		else if (right > max.x) dx = max.x - right;
		if (c.w >= max.y - min.y || top > max.y) dy = max.y - top;
		else if (bottom < min.y) dy = min.y - bottom;
		if (dx == 0f && dy == 0f) return;
		if (instant) MoveView(dx, dy);
		else SpringPanel.Begin(gameObject, transform.localPosition - new Vector3(dx, dy, 0f), 13f);
	}

	void MoveView(float dx, float dy)
	{
		transform.localPosition -= new Vector3(dx, dy, 0f);
		UIPanel p = panel;
		p.clipRange = new Vector4(p.clipRange.x + dx, p.clipRange.y + dy, p.clipRange.z, p.clipRange.w);
	}
}

// Moves a panel to a target position over time, keeping its clip in place, then calls onFinished.
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	Vector3 m_target;
	float m_strength;
	internal OnFinished m_onFinished;

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, m_target, 1f - (float)Math.Exp(-m_strength * Time.deltaTime));
		bool done = (after - m_target).magnitude < 0.01f;
		if (done) after = m_target;
		transform.localPosition = after;
		foreach (UIPanel p in GetComponents<UIPanel>()) p.clipRange = new Vector4(p.clipRange.x - (after.x - before.x), p.clipRange.y - (after.y - before.y), p.clipRange.z, p.clipRange.w);
		if (!done) return;
		enabled = false;
		if (m_onFinished != null) m_onFinished();
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponent<SpringPanel>();
		if (spring == null) spring = go.AddComponent<SpringPanel>();
		spring.m_target = pos;
		spring.m_strength = strength;
		spring.m_onFinished = null;
		spring.enabled = true;
		return spring;
	}
}

// Springs its draggable panel so that the child nearest the clip's centre comes to the centre, when
// enabled and when a drag of the panel ends; then calls onFinished.
public class UICenterOnChild : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;
	UIDraggablePanel m_drag;

	public GameObject centeredObject { get; private set; }

	void OnEnable() { Recenter(); }

	void OnDragFinished() { if (enabled) Recenter(); }

	void Recenter()
	{
		if (m_drag == null)
		{
			m_drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
			if (m_drag == null) return;
			m_drag.onDragFinished += OnDragFinished;
		}
		Vector4 c = m_drag.panel.clipRange;
		Vector3 centre = new Vector3(c.x, c.y, 0f);
		Transform nearest = null;
		float best = float.MaxValue;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 p = m_drag.transform.InverseTransformPoint(t.position);
			p.z = 0f;
			float d = (p - centre).sqrMagnitude;
			if (d < best)
			{
				best = d;
				nearest = t;
			}
		}
		if (nearest == null) return;
		centeredObject = nearest.gameObject;
		Vector3 offset = m_drag.transform.InverseTransformPoint(nearest.position) - centre;
		offset.z = 0f;
		SpringPanel.Begin(m_drag.gameObject, m_drag.transform.localPosition - offset, 8f).m_onFinished = onFinished;
	}
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 640;

	// UI units to a screen pixel: the root fits manualHeight units to the screen's height.
	public float pixelSizeAdjustment { get { return (float)manualHeight / Screen.height; } }

	public static float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(go);
		return root != null ? root.pixelSizeAdjustment : 1f;
	}
}

public class UIAnchor : MonoBehaviour
{
	Camera m_uiCamera;

	// The camera that draws its layer.
	public Camera uiCamera
	{
		get
		{
			if (m_uiCamera == null) m_uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
			return m_uiCamera;
		}
	}
}

public class UIStretch : MonoBehaviour
{
	public enum Style { None, Both }

	public Style style;
	public Vector2 relativeSize = new Vector2(1f, 1f);
	public Vector2 initialSize = new Vector2(1f, 1f);

	// Scales the object to relativeSize times the screen, in UI units.
	public void Adjust()
	{
		if (style != Style.Both) return;
		float adjustment = UIRoot.GetPixelSizeAdjustment(gameObject);
		transform.localScale = new Vector3(relativeSize.x * Screen.width * adjustment, relativeSize.y * Screen.height * adjustment, transform.localScale.z);
	}
}
