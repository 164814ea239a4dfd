/// <summary>
/// The distance challenge's stages.
/// </summary>
public class DriconEventStageTable : MasterTable<DRICON_EVENT_STAGE_DATA>
{
	public static DRICON_EVENT_STAGE_DATA GetStageData(int driconEventCode, int stageNumber)
	{
		// Scans the whole table and returns the first row, in table order, whose event code and
		// stage number both match.
		return MasterDataManager.Instance.Get<DriconEventStageTable>().rows.Find(row => row.dricon_event_code == driconEventCode && row.stage_number == stageNumber);
	}
}
