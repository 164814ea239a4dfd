using UnityEngine;

/// <summary>
/// A row of the team chat that shows the day of the messages below it.
/// </summary>
public class DaySeparator : MonoBehaviour
{
	[SerializeField] UILabel dateLabel = null;

	public void SetDate(string date)
	{
		dateLabel.text = date;
	}

	public void Centering(float width)
	{
		var pos = transform.localPosition;
		pos.x = width / 2;
		transform.localPosition = pos;
	}
}
