using System;
using UnityEngine;

/// <summary>
/// The pad that aims the shot: a sideways drag turns the player, an upward drag (when the camera
/// is slid back) moves the landing point.
/// </summary>
public class PlayerRotationUI : MonoBehaviour
{
	/// <summary>Degrees of turn, and metres of landing point, for each UI unit dragged.</summary>
	const float degreePerUnit = 0.1f;
	const float metrePerUnit = 0.2f;
	/// <summary>The camera slide from which the landing point can be moved.</summary>
	const float verticalCameraPos = 40f;

	public event Action onBeginRotation;
	public event Action<float> onRotation;
	public event Action<float> onMoveLandingPoint;
	public event Action onEndRotation;

	private bool isVerticallyActive;

	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
	}

	public void SetVerticallyActive(float cameraPos)
	{
		isVerticallyActive = cameraPos >= verticalCameraPos;
	}

	void OnPress(bool isPressed)
	{
		var handler = isPressed ? onBeginRotation : onEndRotation;
		if (handler != null)
		{
			handler();
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (onRotation != null && delta.x != 0f)
		{
			onRotation(delta.x * degreePerUnit);
		}
		if (isVerticallyActive && onMoveLandingPoint != null && delta.y != 0f)
		{
			onMoveLandingPoint(delta.y * metrePerUnit);
		}
	}
}
