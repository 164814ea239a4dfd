/// <summary>
/// A row of the nightmare stage master: the strokes that the stage's holes must be played in.
/// </summary>
[System.Serializable]
public class NIGHTMARE_STAGE_DATA
{
	public int code;
	public int max_stroke_count;
}
