/*
 * Tilts an avatar on the trial event map according to where it sits in its camera's view, and
 * carries the character and equipment it was built from.
 */
using UnityEngine;
using Eagle;

public class TrialEventMapAvatar : MonoBehaviour
{
	[SerializeField]
	private float originRotationX;

	[SerializeField]
	private float offsetRotationX;

	[SerializeField]
	private float originRotationY;

	[SerializeField]
	private float offsetRotationY;

	public Camera Camera
	{
		get;
		set;
	}

	public Solleren.Eagle.Network.CharacterEquipmentInfo EquipmentInfo
	{
		get;
		set;
	}

	public Solleren.Eagle.Network.CharacterInfo CharacterInfo
	{
		get;
		set;
	}

	public AvatarModel Model
	{
		get { return GetComponent<AvatarModel>(); }
	}
    
	private void Update()
	{
		AdjustAvatarRotation();
	}

	/// <summary>
	/// Example: a viewport x of 0.75 becomes 0.25, so rotation Y is originRotationY plus a quarter
	/// of offsetRotationY; vertical position drives rotation X. Camera must be set before the first
	/// Update.
	/// </summary>
	private void AdjustAvatarRotation()
	{
		// 現在の位置を viewport 座標で取得、原点位置を中心に座標変換。-0.5〜0.5 の範囲に収まる。
		var viewportPoint = Camera.WorldToViewportPoint(transform.position);
		var x = viewportPoint.x -= 0.5f;
		var y = viewportPoint.y -= 0.5f;
		var rotationX = originRotationX + (offsetRotationX * y);
		var rotationY = originRotationY + (offsetRotationY * x);
		transform.localRotation = Quaternion.Euler(rotationX, rotationY, 0);
	}


}
