using UnityEngine;

/// <summary>
/// The flag that marks the cup, shown while the ball is off the green.
/// </summary>
public class CupPositionMarker : MonoBehaviour
{
	public void OnShotFinished(BallBehaviour ball)
	{
		transform.position = ball.CupPosition;
		gameObject.SetActive(!ball.IsOnGreen() && !ball.IsCupIn());
	}
}
