using Eagle;
using Eagle.UI;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The result of a single play hole: the strokes and the score against par, the play points,
/// the experience and gold it gave and the level. The first tap shows the new records, the
/// second, after a team event's points if the hole gave any, goes back to the hole select.
/// </summary>
public class SinglePlayResult : MonoBehaviour
{
	[SerializeField] private UILabel strokeLabel;
	[SerializeField] private UILabel scoreLabel;
	[SerializeField] private UILabel bestStrokeLabel;
	[SerializeField] private UILabel playPointLabel;
	[SerializeField] private UILabel experienceLabel;
	[SerializeField] private UILabel goldLabel;
	[SerializeField] private UILabel levelLabel;
	[SerializeField] private GameObject newStrokeRecord;
	[SerializeField] private GameObject newPlayPointRecord;

	const string TeamEventResultPath = "UIs/GolfCourseHUD/2DParts/Team Event Single Play Result";

	private bool isNewStrokeRecord;
	private bool isNewPlayPointRecord;
	private int beforeLevel;
	private int beforeExperience;
	private int taps;

	public int? BeforeStrokeCount { get; set; }
	public HoleRecord HoleRecord { get; set; }

	public void SetNewRecordJudgementInfo(bool isScoreNewRecord, bool isPPNewRecord)
	{
		isNewStrokeRecord = isScoreNewRecord;
		isNewPlayPointRecord = isPPNewRecord;
	}

	public void SetBeforeCharacterInfo(int level, int experience, int maxStorage)
	{
		beforeLevel = level;
		beforeExperience = experience;
	}

	void ShowResult(GameObject hud)
	{
		var result = SharedObjectManager.Get<FinishHoleResponse>();
		var character = result.CharacterInfo;
		strokeLabel.text = HoleRecord.StrokeCount.ToString();
		scoreLabel.text = HoleRecord.GetScore().ToString("+0;-0;0");
		bestStrokeLabel.text = BeforeStrokeCount.HasValue ? BeforeStrokeCount.Value.ToString() : "-";
		playPointLabel.text = HoleRecord.GetPlayPoints().ToString();
		experienceLabel.text = "+" + result.RewardExperience;
		goldLabel.text = "+" + result.RewardGold;
		levelLabel.text = character.Level > beforeLevel ? beforeLevel + " > " + character.Level : character.Level.ToString();
		newStrokeRecord.SetActive(false);
		newPlayPointRecord.SetActive(false);
		taps = 0;
	}

	public void OnTouchScreenToNext()
	{
		if (!gameObject.activeInHierarchy)
		{
			return;
		}
		taps++;
		if (taps == 1)
		{
			newStrokeRecord.SetActive(isNewStrokeRecord);
			newPlayPointRecord.SetActive(isNewPlayPointRecord);
			return;
		}
		// In a team event, its dialog tells the points the hole gave first.
		var result = SharedObjectManager.Get<FinishHoleResponse>();
		if (result.TeamEventPp.HasValue)
		{
			UIBehaviour.LoadChildUIFromPath(transform.parent, TeamEventResultPath).GetComponent<TeamEventSinglePlayResultDialog>()
				.SetInfo(ShowUnlockedHoles, result.TeamEventPp.Value, result.TeamEventTep.Value);
			return;
		}
		ShowUnlockedHoles();
	}

	void ShowUnlockedHoles()
	{
		UnlockedHoleNPCWindow.ShowWindow(SceneSelector.LoadHoleSelect);
	}
}
