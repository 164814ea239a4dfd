/// <summary>
/// A row of the nightmare stage master: the event that the stage is held in, and the strokes that
/// the stage's holes must be played in.
/// </summary>
[System.Serializable]
public class NIGHTMARE_STAGE_DATA
{
	public int code;
	public int master_nightmare_event_code;
	public int max_stroke_count;
}
