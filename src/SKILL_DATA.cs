/// <summary>
/// A row of the skill master: its cost in MP, its aura, its two effects (a kind and its figure)
/// and the play points its use gives.
/// </summary>
[System.Serializable]
public class SKILL_DATA
{
	public int code;
	public string name;
	public SkillResultType resultType;
	public int cost;
	public SkillKind skill_a_kind;
	public float skill_a_parameter1;
	public SkillKind skill_b_kind;
	public float skill_b_parameter1;
	public int play_point;
}
