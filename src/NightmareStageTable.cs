using System;
using Solleren.IteratorTasks;

/// <summary>
/// The nightmare stages.
/// </summary>
public class NightmareStageTable : MasterTable<NIGHTMARE_STAGE_DATA>
{
	/// <summary>
	/// Gives up the stage that the resume data holds; onComplete runs once the server has taken it.
	/// </summary>
	public static void GiveupNightmareStage(Action onComplete)
	{
		var manager = WebAPIManager.GetInstance();
		Task task = manager.WebAPI.Interface.GiveupNightmareStageAsync(manager.CharacterInfo.Id, NightmareResumeData.GetSessionKey())
			.OnComplete(t =>
			{
				if (t.IsCompleted)
				{
					manager.UserInfo = t.Result.UserInfo;
					onComplete();
				}
			});
		manager.WebAPI.StartTask(task, () => { GiveupNightmareStage(onComplete); });
	}

	public static NIGHTMARE_STAGE_DATA Get(int code)
	{
		return MasterDataManager.Instance.Get<NightmareStageTable>().rows.Find(row => row.code == code);
	}
}
