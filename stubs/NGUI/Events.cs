// Stand-in for NGUI's event delivery: UICamera's touch messages and the scripts that turn them into calls.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
	internal static List<UICamera> s_live = new List<UICamera>();
	static GameObject s_generic, s_selected;

	void OnEnable() { s_live.Add(this); }
	void OnDisable() { s_live.Remove(this); }

	// The object that is told of every touch event besides the touched one, made on first use.
	public GameObject GetGenericEventHandler()
	{
		if (s_generic == null)
		{
			s_generic = new GameObject("Generic Event Handler");
			s_generic.transform.parent = transform;
		}
		return s_generic;
	}

	// The host's finger. A tap on an active object whose collider and button are enabled selects it, then
	// sends OnPress(true), OnPress(false) and OnClick, as a touch does. False when the object cannot be touched.
	public static bool Tap(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		foreach (Collider c in go.GetComponents<Collider>())
			if (!c.enabled) return false;
		foreach (UIImageButton b in go.GetComponents<UIImageButton>())
			if (!b.isEnabled) return false;
		if (s_selected != go)
		{
			Notify(s_selected, "OnSelect", false);
			s_selected = go;
			Notify(go, "OnSelect", true);
		}
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		return true;
	}

	static void Notify(GameObject go, string message, object value)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		if (s_generic != null && s_generic != go) s_generic.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

// Calls functionName on target (itself when none) with the button, on the chosen touch event, while enabled.
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
	void OnPress(bool isPressed) { if (enabled && trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

// Passes a finger's press and drag on these contents to their draggable panel.
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void OnPress(bool pressed) { if (draggablePanel != null) draggablePanel.Press(pressed); }

	void OnDrag(Vector2 delta) { if (draggablePanel != null) draggablePanel.Drag(delta); }
}

// Passes presses and clicks on to target, as the touched object's own events.
public class UIForwardEvents : MonoBehaviour
{
	public GameObject target;
	public bool onPress = true;
	public bool onClick = true;

	void OnPress(bool isPressed)
	{
		if (onPress && target != null) target.SendMessage("OnPress", isPressed, SendMessageOptions.DontRequireReceiver);
	}

	void OnClick()
	{
		if (onClick && target != null) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
