using Eagle;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The nightmare stage's result after a hole: lost when its strokes ran out, cleared after its last
/// hole, else on to the next hole. A tap goes on: a lost stage is given up, a cleared one goes
/// home, else the next hole is played with the stage's record saved for resuming.
/// </summary>
public class NightmareResultHUD : MonoBehaviour
{
	[SerializeField] private UILabel resultLabel;
	[SerializeField] private UILabel strokeCountLabel;

	private CharacterHoleInfo holeInfo;

	public void Show()
	{
		holeInfo = SharedObjectManager.Get<CharacterHoleInfo>();
		var result = holeInfo.NightmareStageResultData;
		resultLabel.text = result.isStageFailed ? TextManager.GetString("NIGHTMARE_RESULT_FAILED")
			: holeInfo.NightmareStageHoleData.IsLastHole ? TextManager.GetString("NIGHTMARE_RESULT_CLEAR")
			: TextManager.Format("NIGHTMARE_RESULT_HOLE", holeInfo.NightmareStageHoleData.hole_number);
		strokeCountLabel.text = result.TotalStrokeCount + "/" + NightmareStageTable.Get(result.stageCode).max_stroke_count;
	}

	void OnClick()
	{
		var result = holeInfo.NightmareStageResultData;
		if (result.isStageFailed)
		{
			NightmareStageTable.GiveupNightmareStage(() =>
			{
				NightmareResumeData.ClearAll();
				SceneSelector.LoadMainMenu();
			});
		}
		else if (holeInfo.NightmareStageHoleData.IsLastHole)
		{
			SceneSelector.LoadMainMenu();
		}
		else
		{
			var next = NightmareStageHoleTable.GetStageHoles(result.stageCode)[holeInfo.NightmareStageHoleData.hole_number];
			var nextHoleInfo = new CharacterHoleInfo {
				CharacterId = holeInfo.CharacterId,
				MasterHoleCode = next.master_hole_code,
				GreenType = Random.Range(1, GolfCourse.GreenCount + 1),
				WindAngle = holeInfo.WindAngle,
				WindVelocity = holeInfo.WindVelocity,
				NightmareStageHoleData = next,
				NightmareStageResultData = result,
			};
			NightmareResumeData.SaveStageRecords(result, next.hole_number, nextHoleInfo.GreenType.Value, nextHoleInfo.WindAngle, nextHoleInfo.WindVelocity);
			NightmareResumeData.ClearHoleProgress();
			NightmareResumeData.ClearShotRecord();
			SharedObjectManager.Register(nextHoleInfo);
			SceneSelector.LoadGolfCourseScene();
		}
	}
}
