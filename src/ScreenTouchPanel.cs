using System;
using UnityEngine;

/// <summary>
/// A panel over the whole screen that reports the touches on it.
/// </summary>
public class ScreenTouchPanel : MonoBehaviour
{
	public event Action onFirstTouchScreen;

	void OnPress(bool isPressed)
	{
		if (isPressed && onFirstTouchScreen != null)
		{
			onFirstTouchScreen();
		}
	}

	/// <summary>A drag on the panel, a touch leaving it, a pinch by two fingers.</summary>
	public event Action<Vector2> onDragScreen;
	public event Action onLeaveScreen;
	public event Action<float> onPinchScreen;
}
