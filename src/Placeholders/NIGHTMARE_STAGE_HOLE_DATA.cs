// Placeholder until the nightmare stages come: only what NightmareResumeData and the golf course name. Delete it then.
[System.Serializable]
public class NIGHTMARE_STAGE_HOLE_DATA
{
	public int master_nightmare_stage_code;
	public int hole_number;
	public int code;

	public bool IsResumeHole { get { throw new System.NotImplementedException(); } }

	public bool IsLastHole { get { throw new System.NotImplementedException(); } }
}
