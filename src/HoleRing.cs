using UnityEngine;

/// <summary>
/// A ring over the hole for the ball to fly through, shown while the hole's score is at most its
/// score.
/// </summary>
public class HoleRing : MonoBehaviour
{
	public int score;
	public float radius = 3f;

	public bool IsHit { get; set; }

	/// <summary>The flash on the camera when a ring is passed.</summary>
	public static void AddEffect(Camera camera)
	{
		var effect = (GameObject)Object.Instantiate(Resources.Load("GolfCourseObjects/HoleRingEffect"));
		effect.transform.parent = camera.transform;
	}
}
