// Placeholder until the golf course brings the ball: only what NightmareResumeData names. Delete it then.
public class BallBehaviour
{
	public bool IsPenalty { get; private set; }
}
