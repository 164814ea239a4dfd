using UnityEngine;

/// <summary>
/// Marks the player's class in the class reward window: it stays on that class's card as the
/// table lays the cards out.
/// </summary>
public class ClassMarker : MonoBehaviour
{
	Transform target;

	public void SetInfo(Transform target)
	{
		this.target = target;
		LateUpdate();
	}

	void LateUpdate()
	{
		if (target != null)
		{
			transform.position = target.position;
		}
	}
}
