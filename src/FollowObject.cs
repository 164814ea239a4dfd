/*
 * Each frame, moves this UI object over a world target, offset, by going from world space to
 * screen space with one camera and back to world space with the UI camera.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour
{
	public Transform target;
	public Camera uiCamera;
	public Camera targetCamera;
	public Vector3 offset;
	
	void Update()
	{
		// Does nothing until all three references are assigned.
		if (target == null || uiCamera == null || targetCamera == null) {
			return;
		}
		
		this.UpdatePosition(target.position + offset);
	}
			
	void UpdatePosition(Vector3 worldPosition)
	{
		Vector3 screenPosition = targetCamera.WorldToScreenPoint(worldPosition);
		Vector3 pos = uiCamera.ScreenToWorldPoint(screenPosition);
		// Keeps its own depth so only x and y follow the target.
		pos.z = transform.position.z;
		transform.position = pos;
	}
}
