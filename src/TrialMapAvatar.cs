/*
 * Each frame, tilts the avatar by its position in Camera's viewport, measured from the centre.
 * Viewport y drives the X angle and viewport x drives the Y angle; for example, x at 0.75 gives
 * 0.25, and with offsetRotationY 20 the Y angle is origin + 5. Camera must be set before the first
 * Update.
 */
using UnityEngine;
using Solleren.Eagle.Network;
using CharacterInfo = Solleren.Eagle.Network.CharacterInfo;

public class TrialMapAvatar : MonoBehaviour {
	[SerializeField]
	private float originRotationX = 0;
	[SerializeField]
	private float offsetRotationX = 0;
	[SerializeField]
	private float originRotationY = 0;
	[SerializeField]
	private float offsetRotationY = 0;

	public Camera Camera {
		get;
		set;
	}

	public CharacterEquipmentInfo EquipmentInfo {
		get;
		set;
	}

	public CharacterInfo CharacterInfo {
		get;
		set;
	}

	public AvatarModel Model {
		get {
			return GetComponent<AvatarModel>();
		}
	}

	void Update() {
		AdjustAvatarRotation();
	}

	private void AdjustAvatarRotation() {
		var vpPoint = Camera.WorldToViewportPoint(transform.position);
		float posXBase = (vpPoint.x -= 0.5f);
		float posYBase = (vpPoint.y -= 0.5f);
		float xRotation = originRotationX + (offsetRotationX * posYBase);
		float yRotation = originRotationY + (offsetRotationY * posXBase);

		transform.localRotation = Quaternion.Euler(xRotation, yRotation, 0);
	}
}
