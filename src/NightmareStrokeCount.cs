using UnityEngine;

/// <summary>
/// The nightmare stage's strokes on the golf course: those played and the stage's budget.
/// </summary>
public class NightmareStrokeCount : MonoBehaviour
{
	[SerializeField] private UILabel strokeCountLabel;
	[SerializeField] private UILabel maxStrokeCountLabel;

	public void SetStageInfo(int stageCode)
	{
		maxStrokeCountLabel.text = NightmareStageTable.Get(stageCode).max_stroke_count.ToString();
	}

	public void SetStrokeCount(int strokeCount)
	{
		strokeCountLabel.text = strokeCount.ToString();
	}
}
