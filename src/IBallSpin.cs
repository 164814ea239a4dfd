using System;
using UnityEngine;

/// <summary>
/// The spin given to a ball in flight: a flick's direction (up for top spin, down for back spin)
/// and its power.
/// </summary>
public interface IBallSpin
{
	event Action<Vector2, int> onFlick;
}
