// Placeholder until GolfPlayer.cs enters the build with the golf course: only what NightmareResumeData names. Delete it then.
using UnityEngine;

public class GolfPlayer
{
	public BallBehaviour GolfBall { get; private set; }
	public int Mp { get; set; }
	public int BeforeMp { get; set; }
}
