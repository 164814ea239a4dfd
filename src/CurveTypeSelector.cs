using UnityEngine;

/// <summary>
/// The shot's curve; a tap opens the curve table.
/// </summary>
public class CurveTypeSelector : MonoBehaviour
{
	[SerializeField] private UILabel curveLabel;

	public void ResetShotCurveType(SHOT_CURVE_DATA curve)
	{
		curveLabel.text = curve.name;
	}

	void OnClick()
	{
		SendMessageUpwards("ShowCurveTypeTable");
	}
}
