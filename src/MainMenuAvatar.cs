/*
 * Passes NGUI click and drag messages on to C# events, with this avatar as the sender, and holds
 * the equipment and character data for those handlers.
 */
using System;
using UnityEngine;
using Solleren.Eagle.Network;

public class MainMenuAvatar : MonoBehaviour
{
	public event Action<MainMenuAvatar> onClickAvatar;
	public event Action<MainMenuAvatar, Vector2> onDragAvatar;

	public CharacterEquipmentInfo EquipmentInfo { get; set; }
	public Solleren.Eagle.Network.CharacterInfo CharacterInfo { get; set; }
	/// <summary>
	/// Looks up the AvatarModel on every access, and does not cache it.
	/// </summary>
	public AvatarModel Model { get { return this.GetComponent<AvatarModel>(); } }

	void OnClick()
	{
		// Checked for null, so a click or drag with no subscribers is ignored.
		if (onClickAvatar != null) {
			onClickAvatar(this);
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (onDragAvatar != null) {
			onDragAvatar(this, delta);
		}
	}
}
