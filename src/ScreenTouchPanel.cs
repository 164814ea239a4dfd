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
}
