using UnityEngine;

/// <summary>
/// Tells its object when it comes into view (its x at or right of minX) or leaves it, by
/// ChangeActive(bool); a forced object always counts as in view.
/// </summary>
public class EnableInCamera : MonoBehaviour
{
	public float minX;

	bool forced;
	bool? inCamera;

	public bool Check()
	{
		return forced || transform.position.x >= minX;
	}

	public void ForceActive()
	{
		forced = true;
	}

	void Update()
	{
		bool now = Check();
		if (inCamera == now) return;
		inCamera = now;
		SendMessage("ChangeActive", now, SendMessageOptions.DontRequireReceiver);
	}
}
