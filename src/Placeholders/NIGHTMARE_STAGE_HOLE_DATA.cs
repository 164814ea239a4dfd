// Placeholder until the nightmare stages come: only what NightmareResumeData names. Delete it then.
[System.Serializable]
public class NIGHTMARE_STAGE_HOLE_DATA
{
	public int master_nightmare_stage_code;
	public int hole_number;
}
