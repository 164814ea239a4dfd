using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the play points given, one after another, on the play point board of the golf course HUD.
/// When it has shown them and the shot is finished, it tells the HUD (after the frame) that the
/// performance is over, and is ready for the next shot. A holed shot's is over only with a showing begun
/// after its cup-in (the result performance's), not with one begun in the ball's flight.
/// </summary>
public class PlayPointDirector : MonoBehaviour
{
	const float secondsPerPoint = 0.5f;

	public static PlayPointDirector instance { get; private set; }

	[SerializeField] private UILabel pointLabel;

	private readonly Queue<PlayPoint> points = new Queue<PlayPoint>();

	public bool IsCupIn { get; set; }
	public bool IsShotFinished { get; set; }

	void Awake()
	{
		instance = this;
	}

	public void AddPlayPoint(List<PlayPoint> playPoints)
	{
		foreach (var playPoint in playPoints)
		{
			if (playPoint != null)
			{
				points.Enqueue(playPoint);
			}
		}
	}

	public void Play()
	{
		StopCoroutine("Perform");
		StartCoroutine("Perform");
	}

	IEnumerator Perform()
	{
		var afterCupIn = IsCupIn;
		while (points.Count > 0)
		{
			var point = points.Dequeue();
			pointLabel.text = TextManager.GetString(point.Name) + " +" + Mathf.RoundToInt(point.Point);
			yield return new WaitForSeconds(secondsPerPoint);
		}
		pointLabel.text = "";
		yield return new WaitForEndOfFrame();
		if (IsShotFinished && IsCupIn == afterCupIn)
		{
			IsShotFinished = false;
			IsCupIn = false;
			SendMessageUpwards("FinishedPlayPointPerform");
		}
	}
}
