using System;
using System.Collections;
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

	/// <summary>The time from the start of a swing to the club meeting the ball.</summary>
	const float swingSeconds = 0.5f;

	/// <summary>The body, which raises the swing's events; the effects go on its nodes.</summary>
	public GameObject BaseModel { get; private set; }
	public GameObject Effect3Node { get; private set; }
	public GameObject Effect4Node { get; private set; }

	public GolfPlayer Player { get; private set; }
	public GolfClub GolfClub { get; private set; }
	public bool IsHeightGridActive { get; private set; }

	/// <summary>Builds the body in the equipment; its effects off when equipEffectDisabled.</summary>
	public void GenerateAvatar(CharacterEquipmentInfo equipment, Action onComplete, bool equipEffectDisabled)
	{
		BaseModel = new GameObject("BaseModel", typeof(AvatarAnimationEventDelegator));
		BaseModel.transform.parent = transform;
		Effect3Node = new GameObject("Effect3Node");
		Effect3Node.transform.parent = BaseModel.transform;
		Effect4Node = new GameObject("Effect4Node");
		Effect4Node.transform.parent = BaseModel.transform;
		GenerateAvatar(equipment, onComplete);
	}

	public void SetVisible(bool visible)
	{
		BaseModel.SetActive(visible);
	}

	/// <summary>The club in the avatar's hands; null for none.</summary>
	public void SetPlayerGolfClub(GolfClub club)
	{
		GolfClub = club;
	}

	public void SetHeightGridActive(bool active)
	{
		IsHeightGridActive = active;
	}

	/// <summary>The height grid round the avatar shows while it addresses the ball.</summary>
	public void OnCameraChanged(CameraSelector.CameraMode mode)
	{
		SetHeightGridActive(mode == CameraSelector.CameraMode.PlayerAddress);
	}

	void SetPlayer(GolfPlayer player)
	{
		Player = player;
	}

	void SetMotionAppearance(GolfClub club)
	{
		motion = "Appearance";
		SetPlayerGolfClub(club);
	}

	void SetMotionStep()
	{
		motion = "Step";
	}

	/// <summary>Stands at the ball, facing the aim, club in hand.</summary>
	void OnPreparePlayerShot(GolfPlayer player)
	{
		motion = "Address";
		BaseModel.transform.position = player.BallPosition;
		BaseModel.transform.rotation = player.GolfBall.ShotRotation;
		SetPlayerGolfClub(player.CurrentClub);
	}

	/// <summary>Swings: the club meets the ball, then the ball leaves.</summary>
	void OnSwing(GolfPlayer player)
	{
		motion = "Swing";
		StartCoroutine(Swing());
	}

	IEnumerator Swing()
	{
		yield return new WaitForSeconds(swingSeconds);
		BaseModel.SendMessage("SwingImpact");
		BaseModel.SendMessage("ImpactBall");
	}

	void OnImpact(GolfPlayer player)
	{
		motion = "FollowThrough";
	}

	void SetMotionResult(int score)
	{
		motion = score < 0 ? "ResultGood" : score == 0 ? "ResultPar" : "ResultBad";
	}

	void SetMotionBattleResult(AnimationStateID stateID)
	{
		motion = "Battle" + stateID;
	}
}
