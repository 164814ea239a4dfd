using UnityEngine;

/// <summary>
/// A row of the hole master.
/// </summary>
[System.Serializable]
public class HOLE_DATA
{
	public int code;
	public int master_course_code;
	public HOLE_CATEGORY category;
	public int hole_num;
	public int par;
	public int distance;
	public int stamina_cost;
	/// <summary>The course asset bundle of the hole.</summary>
	public string scenePath;
	/// <summary>The NPC window shown when the hole is unlocked; 0 for none.</summary>
	public int unlock_npc_window;

	public bool IsNormal()
	{
		return category == HOLE_CATEGORY.NORMAL;
	}

	public bool IsHard()
	{
		return category == HOLE_CATEGORY.HARD;
	}

	/// <summary>The hole's picture for its detail dialog.</summary>
	public Texture PickupHoleIcon()
	{
		return Resources.Load(string.Format("UIs/HoleSelectHUD/HoleIcon/Hole{0:D4}", code), typeof(Texture)) as Texture;
	}

	public string name;
}
