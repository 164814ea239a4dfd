/// <summary>
/// A row of the skill master: the skill an item brings.
/// </summary>
[System.Serializable]
public class SKILL_DATA
{
	public int code;
	public string name;
	public string SpriteName;
	/// <summary>The colour of its aura; its cost in MP; its two effects, a kind and its figure each; the play points its use gives.</summary>
	public SkillResultType resultType;
	public int cost;
	public SkillKind skill_a_kind;
	public float skill_a_parameter1;
	public SkillKind skill_b_kind;
	public float skill_b_parameter1;
	public int play_point;
}
