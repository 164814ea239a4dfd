using System;
using UnityEngine;

/// <summary>
/// The spin pad shown while the ball flies: a flick on it spins the ball, as hard as the flick is
/// long, up to the player's spin power limit.
/// </summary>
public class BallSpin : MonoBehaviour, IBallSpin
{
	/// <summary>The length of a flick, in UI units, for each point of spin power.</summary>
	const float flickPerPower = 50f;

	public event Action<Vector2, int> onFlick;

	public int SpinPowerLimit { get; set; }

	public Vector2 Direction { get; private set; }
	public int Power { get; private set; }

	private Vector2 flick;

	public void Reset()
	{
		flick = Vector2.zero;
		Direction = Vector2.zero;
		Power = 0;
	}

	public void SetFlickDirection(Vector2 direction, int power)
	{
		Direction = direction;
		Power = power;
	}

	void OnDrag(Vector2 delta)
	{
		flick += delta;
	}

	void OnPress(bool isPressed)
	{
		if (isPressed || flick == Vector2.zero)
		{
			return;
		}
		int power = Mathf.Min(SpinPowerLimit, Mathf.RoundToInt(flick.magnitude / flickPerPower));
		SetFlickDirection(flick.normalized, power);
		flick = Vector2.zero;
		if (onFlick != null)
		{
			onFlick(Direction, Power);
		}
	}
}
