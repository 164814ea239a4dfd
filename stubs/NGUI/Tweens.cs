// Stand-in for NGUI's tweens: they run over the engine's simulated time each frame, then tell of their finish.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear }
	public enum Style { Once }
	public delegate void OnFinished(UITweener tween);

	public Method method;
	public Style style;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public float duration = 1f;
	public int tweenGroup;
	public bool syncRealTime;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;
	float m_factor;
	float m_direction = 1f;

	public float tweenFactor { get { return m_factor; } }

	// Until set otherwise a tween goes from the value the object has to the same value.
	void Awake() { Capture(); }

	// Moves the factor on by the frame's time; at the end it stops, calls onFinished and sends callWhenFinished to eventReceiver.
	void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		m_factor = Mathf.Clamp01(m_factor + step * m_direction);
		bool done = m_direction > 0f ? m_factor >= 1f : m_factor <= 0f;
		Sample(m_factor, done);
		if (!done) return;
		enabled = false;
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	public void Sample(float factor, bool isFinished)
	{
		float value = Mathf.Clamp01(factor);
		if (animationCurve != null) value = animationCurve.Evaluate(value);
		OnUpdate(value, isFinished);
	}

	public void Play(bool forward)
	{
		m_direction = forward ? 1f : -1f;
		enabled = true;
	}

	// Back to the start of the way it plays.
	public void Reset()
	{
		m_factor = m_direction > 0f ? 0f : 1f;
		Sample(m_factor, false);
	}

	protected abstract void Capture();
	protected abstract void OnUpdate(float factor, bool isFinished);

	// Plays the object's tween of that kind afresh from its present value, with no finish callbacks.
	protected static T Begin<T>(GameObject go, float duration, Action<T> setFromTo) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		setFromTo(tween);
		tween.duration = duration;
		tween.m_factor = 0f;
		tween.m_direction = 1f;
		tween.eventReceiver = null;
		tween.callWhenFinished = null;
		tween.onFinished = null;
		tween.enabled = true;
		if (duration <= 0f)
		{
			tween.Sample(1f, true);
			tween.enabled = false;
		}
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Capture() { from = to = transform.localPosition; }
	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from + (to - from) * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		return Begin<TweenPosition>(go, duration, t => { t.from = t.transform.localPosition; t.to = pos; });
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void Capture() { from = to = scale; }
	protected override void OnUpdate(float factor, bool isFinished) { scale = from + (to - from) * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		return Begin<TweenScale>(go, duration, t => { t.from = t.scale; t.to = scale; });
	}
}

// Fades the widget on its object, or else every widget under it.
public class TweenAlpha : UITweener
{
	public float from, to;

	float alpha
	{
		get
		{
			UIWidget w = GetComponentInChildren<UIWidget>();
			return w != null ? w.alpha : 1f;
		}
		set
		{
			UIWidget own = GetComponent<UIWidget>();
			if (own != null) own.alpha = value;
			else foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.alpha = value;
		}
	}

	protected override void Capture() { from = to = alpha; }
	protected override void OnUpdate(float factor, bool isFinished) { alpha = from + (to - from) * factor; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		return Begin<TweenAlpha>(go, duration, t => { t.from = t.alpha; t.to = alpha; });
	}
}
