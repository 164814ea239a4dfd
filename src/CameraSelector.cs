using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The golf course's cameras: a mode at a time, each change of it told to its listeners. The course's
/// path, the appearance, the cup-in and the result are animations that call back at their end,
/// unless the mode has changed meanwhile (a tap skipped them).
/// </summary>
public class CameraSelector : MonoBehaviour
{
	public enum CameraMode
	{
		None,
		CoursePath,
		Appearance,
		PlayerAddress,
		PlayerPutting,
		BallChase,
		CupToBall,
		CupIn,
		Result,
	}

	const float appearanceSeconds = 2f;
	const float cupInSeconds = 2f;
	const float resultSeconds = 3f;

	public event Action<CameraMode> onCameraChanged;

	private CameraMode mode;
	private Camera activeCamera;

	public CameraMode Mode
	{
		get { return mode; }
		set
		{
			if (mode == value)
			{
				return;
			}
			mode = value;
			if (onCameraChanged != null)
			{
				onCameraChanged(mode);
			}
		}
	}

	public AnimationClip CoursePathCameraAnimation { get; set; }
	public GolfPlayer Player { get; set; }

	/// <summary>How far the address camera is slid back, 0 to 80.</summary>
	public float cameraPos { get; set; }

	public Camera ActiveCamera
	{
		get { return activeCamera; }
	}

	void Awake()
	{
		activeCamera = new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>();
		activeCamera.transform.parent = transform;
	}

	/// <summary>Flies along the course's path; false when the course has no path animation.</summary>
	public bool PlayCoursePathAnimation(Action onEnd)
	{
		if (CoursePathCameraAnimation == null)
		{
			return false;
		}
		Play(CameraMode.CoursePath, CoursePathCameraAnimation.length, onEnd);
		return true;
	}

	public void PlayAppearanceAnimation(Action onEnd)
	{
		Play(CameraMode.Appearance, appearanceSeconds, onEnd);
	}

	public void PlayCupInAnimation(Action onEnd)
	{
		Play(CameraMode.CupIn, cupInSeconds, onEnd);
	}

	/// <summary>Looks at the player at the result point; the player's motion starts with it.</summary>
	public void PlayResultAnimation(int score, Transform resultDirect, Action onEnd, Action onAnimation)
	{
		transform.position = resultDirect.position;
		Play(CameraMode.Result, resultSeconds, onEnd);
		if (onAnimation != null)
		{
			onAnimation();
		}
	}

	/// <summary>Looks at both players at the result point.</summary>
	public void SetReplayBattleResultMode(bool isDraw, Vector3 position)
	{
		transform.position = position;
		Mode = CameraMode.Result;
	}

	void Play(CameraMode animationMode, float seconds, Action onEnd)
	{
		Mode = animationMode;
		StartCoroutine(WaitAnimation(animationMode, seconds, onEnd));
	}

	IEnumerator WaitAnimation(CameraMode animationMode, float seconds, Action onEnd)
	{
		yield return new WaitForSeconds(seconds);
		if (Mode == animationMode && onEnd != null)
		{
			onEnd();
		}
	}

	public bool IsShottableCamera()
	{
		return Mode == CameraMode.PlayerAddress || Mode == CameraMode.PlayerPutting;
	}

	/// <summary>Behind the player at the ball, low over the green with the putter.</summary>
	void OnPlayerAddress()
	{
		transform.position = Player.BallPosition;
		Mode = Player.CurrentClub.IsPutter() ? CameraMode.PlayerPutting : CameraMode.PlayerAddress;
	}

	void OnPlayerShot(ShotImpactType impactType)
	{
	}

	void OnImpactBall()
	{
	}

	public void OnBallTouchGround(BallBehaviour ball, Collision collision, bool firstTouch)
	{
	}

	public void OnBallEnterHazard(BallBehaviour ball)
	{
	}

	/// <summary>Stops following the ball, where it rests.</summary>
	public void StopFollow()
	{
		transform.position = Player.BallPosition;
	}

	public void OnPinch(float delta)
	{
		cameraPos = Mathf.Clamp(cameraPos + delta, 0f, 80f);
	}

	void LateUpdate()
	{
		if (Mode == CameraMode.BallChase && Player != null)
		{
			transform.position = Player.BallPosition;
		}
	}
}
