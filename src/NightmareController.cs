using Eagle;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using UnityEngine;

/// <summary>
/// The Nightmare scene: resumes the stage that the device keeps unfinished, where it stopped; else
/// starts the current event's stage on the server. Its hole is then played on the golf course in
/// the nightmare mode.
/// </summary>
public class NightmareController : MonoBehaviour
{
	void Start()
	{
		if (NightmareResumeData.ExistsResumeData())
		{
			var record = NightmareResumeData.GetStageRecordData();
			var result = new NightmareStageResultData(record.stageCode);
			NightmareResumeData.LoadStageRecords(result);
			PlayHole(result, record.holeNumber, record.greenType, (float)record.windAngle, (float)record.windVelocity);
		}
		else
		{
			int eventCode = NightmareEventTable.CurrentEvent.code;
			StartStage(MasterDataManager.Instance.Get<NightmareStageTable>().rows.Find(row => row.master_nightmare_event_code == eventCode));
		}
	}

	void StartStage(NIGHTMARE_STAGE_DATA stage)
	{
		var manager = WebAPIManager.GetInstance();
		Task task = manager.WebAPI.Interface.StartNightmareStageAsync(manager.CharacterInfo.Id, stage.code).OnComplete(t =>
		{
			if (!t.IsCompleted)
			{
				return;
			}
			if (!t.Result.Allowed)
			{
				SceneSelector.LoadMainMenu();
				return;
			}
			var result = new NightmareStageResultData(stage.code);
			int greenType = Random.Range(1, GolfCourse.GreenCount + 1);
			NightmareResumeData.SaveSessionKey(t.Result.SessionKey);
			NightmareResumeData.SaveStageRecords(result, 1, greenType, 0f, 0f);
			PlayHole(result, 1, greenType, 0f, 0f);
		});
		manager.WebAPI.StartTask(task, () => StartStage(stage));
	}

	/// <summary>Plays the stage's hole of that number on the golf course.</summary>
	void PlayHole(NightmareStageResultData result, int holeNumber, int greenType, float windAngle, float windVelocity)
	{
		var hole = NightmareStageHoleTable.GetStageHoles(result.stageCode)[holeNumber - 1];
		GameMode.Current = GameMode.Type.Nightmare;
		SharedObjectManager.Register(new CharacterHoleInfo {
			CharacterId = WebAPIManager.GetInstance().CharacterInfo.Id,
			MasterHoleCode = hole.master_hole_code,
			GreenType = greenType,
			WindAngle = windAngle,
			WindVelocity = windVelocity,
			NightmareStageHoleData = hole,
			NightmareStageResultData = result,
		});
		SceneSelector.LoadGolfCourseScene();
	}
}
