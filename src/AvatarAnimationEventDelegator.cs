using System;
using UnityEngine;

/// <summary>
/// Passes on the events of the avatar's swing motion: the club meeting the ball, then the ball
/// leaving.
/// </summary>
public class AvatarAnimationEventDelegator : MonoBehaviour
{
	public event Action onSwingImpact;
	public event Action onImpactBall;

	void SwingImpact()
	{
		if (onSwingImpact != null)
		{
			onSwingImpact();
		}
	}

	void ImpactBall()
	{
		if (onImpactBall != null)
		{
			onImpactBall();
		}
	}
}
