using UnityEngine;

/// <summary>
/// The shot curves, a button each, greyed where the player's control does not allow it: a tap
/// takes that curve.
/// </summary>
public class CurveTypeTableUI : MonoBehaviour
{
	void ShowCurveTypeTable(GolfPlayer player)
	{
		var buttons = TableButtons.Clear(transform);
		TableButtons.Add(buttons, "Close", true, () => SendMessageUpwards("CloseCurveTypeTable"));
		foreach (var curve in MasterDataManager.Instance.Get<ShotCurveTable>().All())
		{
			var chosen = curve;
			TableButtons.Add(buttons, curve.name, curve.IsAllowed(player.Control), () => GameObject.Find("Controller").GetComponent<GolfCourseController>().SelectCurveType(chosen));
		}
	}
}
