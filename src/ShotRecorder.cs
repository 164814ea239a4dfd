using UnityEngine;

/// <summary>
/// Records the path of each shot of the ball into its shot record: its positions with their times
/// from the impact, and when it first touched the ground.
/// </summary>
public class ShotRecorder : MonoBehaviour
{
	private BallBehaviour ball;
	private RecordedShot path;
	private float startTime;

	public bool IsRecording { get; private set; }

	public void SetGolfBall(BallBehaviour ball)
	{
		this.ball = ball;
		GolfEngine.onShoot += OnShoot;
		ball.onTouchGround += (b, collision, first) => {
			if (IsRecording && first)
			{
				path.TimeToLanding = Time.time - startTime;
			}
		};
		ball.onShotFinished += b => {
			if (IsRecording)
			{
				Record();
				IsRecording = false;
			}
		};
	}

	void OnShoot(ShotRecord record)
	{
		path = record.PathData;
		startTime = Time.time;
		IsRecording = true;
		Record();
	}

	void LateUpdate()
	{
		if (IsRecording)
		{
			Record();
		}
	}

	void Record()
	{
		path.Add(ball.transform.position, Time.time - startTime);
	}
}
