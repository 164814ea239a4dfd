using UnityEngine;

/// <summary>
/// Counts the time of the player's turns.
/// </summary>
public class CountDownTimer : MonoBehaviour
{
	public float ElapsedTime { get; private set; }
	public bool IsRunning { get; private set; }

	public void StartTimer()
	{
		IsRunning = true;
	}

	public void StopTimer()
	{
		IsRunning = false;
	}

	void Update()
	{
		if (IsRunning)
		{
			ElapsedTime += Time.deltaTime;
		}
	}

	float timeLimit;

	/// <summary>Sets the time limit that the time left counts down from.</summary>
	public void SetupTimer(float timeLimit)
	{
		this.timeLimit = timeLimit;
	}

	public float RemainTime
	{
		get { return timeLimit - ElapsedTime; }
	}
}
