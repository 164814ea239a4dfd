using UnityEngine;

/// <summary>
/// The wind: its arrow turned to its direction and its velocity in metres a second.
/// </summary>
public class WindParameter : MonoBehaviour
{
	[SerializeField] private Transform arrow;
	[SerializeField] private UILabel velocityLabel;

	private float angle;
	private float velocity;

	public float Angle
	{
		get { return angle; }
		set
		{
			angle = value;
			arrow.localRotation = Quaternion.AngleAxis(-angle, Vector3.forward);
		}
	}

	public float Velocity
	{
		get { return velocity; }
		set
		{
			velocity = value;
			velocityLabel.text = velocity.ToString("F1") + "m";
		}
	}
}
