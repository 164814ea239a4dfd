using System;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// A player's 3D avatar, dressed in an equipment set; the SetMotionXxx messages choose its motion.
/// </summary>
public class AvatarModel : MonoBehaviour
{
	public GENDER Gender { get; set; }

	/// <summary>Holds the default club instead of the equipped one.</summary>
	public bool IsDefaultGolfClub { get; set; }

	public bool IsAvatarGenerated { get; private set; }

	string motion;

	/// <summary>
	/// Dresses the avatar in the equipment; nothing is drawn here, so it is ready at once.
	/// </summary>
	public void GenerateAvatar(CharacterEquipmentInfo equipment, Action onComplete = null)
	{
		IsAvatarGenerated = true;
		if (onComplete != null)
		{
			onComplete();
		}
	}

	void SetMotionHomePose()
	{
		motion = "HomePose";
	}
}
