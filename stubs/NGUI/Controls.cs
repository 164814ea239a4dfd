// Stand-in for NGUI's controls: image button, checkbox, slider and text input, with their state and messages.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public string normalSprite, hoverSprite, pressedSprite;
	UISprite m_target;
	bool m_isEnabled = true;

	// The sprite that shows the button: the first sprite on or under it (one is added if none), as no scene file sets one.
	public UISprite target
	{
		get
		{
			if (m_target == null)
			{
				UISprite[] found = GetComponentsInChildren<UISprite>(true);
				m_target = found.Length > 0 ? found[0] : gameObject.AddComponent<UISprite>();
			}
			return m_target;
		}
	}

	// Follows the collider when there is one: a disabled button takes no touch.
	public bool isEnabled
	{
		get
		{
			Collider c = GetComponent<Collider>();
			return c != null ? c.enabled : m_isEnabled;
		}
		set
		{
			m_isEnabled = value;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
		}
	}

	void OnPress(bool isPressed)
	{
		string sprite = isPressed ? pressedSprite : normalSprite;
		if (isEnabled && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
	}
}

public class UICheckbox : MonoBehaviour
{
	bool m_checked;

	// A change is told to the object's scripts by "OnActivate" with the new state.
	public bool isChecked
	{
		get { return m_checked; }
		set
		{
			if (m_checked == value) return;
			m_checked = value;
			SendMessage("OnActivate", value, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }
}

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	float m_value = 1f;

	// From 0 to 1; a change is sent to eventReceiver as "OnSliderChange" with the value.
	public float sliderValue { get { return m_value; } set { Set(value, false); } }

	public void ForceUpdate() { Set(m_value, true); }

	void Set(float value, bool force)
	{
		value = Mathf.Clamp01(value);
		if (value == m_value && !force) return;
		m_value = value;
		if (eventReceiver != null) eventReceiver.SendMessage("OnSliderChange", value, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIInput : MonoBehaviour
{
	UILabel m_label;
	string m_text, m_defaultText;

	// The label's first text; the input's text starts as it and the label shows it again when the text is empty.
	public string defaultText { get { Init(); return m_defaultText; } }

	public string text
	{
		get { Init(); return m_text; }
		set
		{
			Init();
			m_text = value ?? "";
			if (m_label != null) m_label.text = m_text == "" ? m_defaultText : m_text;
		}
	}

	void Init()
	{
		if (m_text != null) return;
		UILabel[] labels = GetComponentsInChildren<UILabel>(true);
		m_label = labels.Length > 0 ? labels[0] : null;
		m_defaultText = m_label != null ? m_label.text : "";
		m_text = m_defaultText;
	}
}
