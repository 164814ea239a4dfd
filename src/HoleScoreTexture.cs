using System.Collections;
using UnityEngine;

/// <summary>
/// The hole's score: its strokes and the score against par, for a moment.
/// </summary>
public class HoleScoreTexture : MonoBehaviour
{
	const float showSeconds = 2f;

	[SerializeField] private UILabel scoreLabel;

	public void StartAnimation(int strokeCount, int score)
	{
		scoreLabel.text = strokeCount + " (" + score.ToString("+0;-0;0") + ")";
		StartCoroutine(Finish());
	}

	IEnumerator Finish()
	{
		yield return new WaitForSeconds(showSeconds);
		SendMessageUpwards("OnHoleScoreLabelFinished");
	}
}
