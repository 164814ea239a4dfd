/*
 * Keeps a row of main menu avatar models standing on the active child locators of a root
 * transform, and turns them like a carousel when dragged. AddAvatar fills locators in order,
 * builds the model from the prefab and listens to its drag event. A horizontal drag past the
 * threshold starts a coroutine that slides every avatar to its neighbouring locator and then
 * cycles the linked list the same way, so list order keeps matching locator order. IsRotating
 * blocks overlapping turns, and the start and finish events bracket each turn.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Solleren.Eagle.Network;
using CharacterInfo = Solleren.Eagle.Network.CharacterInfo;

public class MainMenuAvatarList : MonoBehaviour {
	[SerializeField]
	GameObject avatarPrefab;
	[SerializeField]
	Transform avatarLocatorRoot;

	/// <summary>
	/// Position i in this list is the avatar standing on avatarLocator[i]; RotateAvatarList keeps
	/// that true after each turn.
	/// </summary>
	LinkedList<MainMenuAvatar> avatarList;
	/// <summary>
	/// Filled once in Awake with only the children active at that moment, in child order.
	/// </summary>
	List<Transform> avatarLocator;

	[SerializeField]
	Camera usingCamera;

	static readonly float rotationSpeed = 3f;
	static readonly float dragThreshold = 3f;

	#region event
	public event Action onRotationStart;
	public event Action onRotationFinished;
	#endregion

	#region property
	public MainMenuAvatar FirstAvatar {
		get {
			// Throws when no avatar has been added, because First is null on an empty list.
			return avatarList.First.Value;
		}
	}
	public int AvatarCount {
		get {
			return avatarList.Count;
		}
	}
	public bool IsRotateEnable {
		get;
		set;
	}
	public bool IsFull {
		get {
			return FindEmptyLocator() == null;
		}
	}
	public bool IsRotating {
		get;
		private set;
	}
	public Camera UsingCamera {
		get {
			return usingCamera;
		}
	}
	#endregion

	void Awake() {
		avatarList = new LinkedList<MainMenuAvatar>();
		avatarLocator = new List<Transform>();
		foreach (Transform element in avatarLocatorRoot) {
			if (!(element.gameObject.activeInHierarchy)) continue;
			avatarLocator.Add(element);
		}
	}

	void OnDrag(Vector2 delta) {
		// Drags whose horizontal movement is under 3 units are ignored.
		if (Mathf.Abs(delta.x) < dragThreshold) {
			return;
		}
		bool reverse = delta.x < 0;
		Rotate(reverse);
	}

	void OnDragAvatar(MainMenuAvatar avatar, Vector2 delta) {
		OnDrag(delta);
	}

	/// <summary>
	/// アバターを回転する
	/// </summary>
	/// <param name="reverse">回転方向</param>
	void Rotate(bool reverse) {
		// IsRotateEnable starts false, so nothing turns until a caller enables it.
		if (!(IsRotateEnable)) return;
		StartCoroutine(RotateAvatar(reverse));
	}

	IEnumerator RotateAvatar(bool reverse) {
		// A drag that arrives during a turn starts a coroutine that exits here at once.
		if (IsRotating) {
			yield break;
		}

		IsRotating = true;

		if (onRotationStart != null) {
			onRotationStart();
		}

		// 座標変更
		yield return StartCoroutine(RotateAvatarPosition(reverse));

		// アバターリストを変更
		RotateAvatarList(reverse);

		IsRotating = false;

		if (onRotationFinished != null) {
			onRotationFinished();
		}
	}

	IEnumerator RotateAvatarPosition(bool reverse) {
		int count = AvatarCount;
		// With 0 or 1 avatar, or fewer locators than avatars, there is no slide animation.
		if (count <= 1 || avatarLocator.Count < count) {
			yield break;
		}
		float t = 0f;
		while (t < 1f) {
			// At speed 3 the slide takes about a third of a second; t may pass 1, but Vector3.Lerp
			// clamps it, so the last frame lands exactly on the target locator.
			t += rotationSpeed * Time.deltaTime;
			int index = 0;
			foreach (MainMenuAvatar avatar in avatarList) {
				// Adding count keeps the value non-negative. With 3 avatars and reverse false:
				// 0→2, 1→0, 2→1; with reverse true: 0→1, 1→2, 2→0.
				int nextIndex = (index + count + (reverse ? 1 : -1)) % count;
				Vector3 from = avatarLocator[index].localPosition;
				Vector3 to = avatarLocator[nextIndex].localPosition;
				Vector3 pos = Vector3.Lerp(from, to, t);
				avatar.transform.localPosition = pos;
				++index;
			}
			yield return null;
		}
	}
	/// <summary>
	/// This must mirror the slide: forward sends locator 0's avatar to the last locator, so the
	/// first node moves to the end; reverse moves the last node to the front.
	/// </summary>
	void RotateAvatarList(bool reverse) {
		if (reverse) {
			var lastAvatar = avatarList.Last;
			avatarList.RemoveLast();
			avatarList.AddFirst(lastAvatar);
		} else {
			var firstAvatar = avatarList.First;
			avatarList.RemoveFirst();
			avatarList.AddLast(firstAvatar);
		}
	}

	/// <summary>
	/// アバターを作成して追加
	/// </summary>
	/// <param name="character">キャラクター情報</param>
	/// <param name="equipment">装備</param>
	public MainMenuAvatar AddAvatar(CharacterInfo character, CharacterEquipmentInfo equipment) {
		Transform emptyLocator = FindEmptyLocator();
		if (emptyLocator == null) return null;

		GENDER gender = (GENDER)(character.Gender);
		MainMenuAvatar avatar = CreateAvatar(gender, equipment, emptyLocator).GetComponent<MainMenuAvatar>();
		avatar.CharacterInfo = character;
		avatar.EquipmentInfo = equipment;
		avatarList.AddLast(avatar);
		avatar.onDragAvatar += OnDragAvatar;
		return avatar;
	}

	GameObject CreateAvatar(GENDER gender, CharacterEquipmentInfo equipment, Transform locator) {
		GameObject go = Instantiate(avatarPrefab) as GameObject;
		AvatarModel avatarModel = go.GetComponent<AvatarModel>();
		avatarModel.Gender = gender;
		avatarModel.IsDefaultGolfClub = true;
		avatarModel.GenerateAvatar(equipment);
		avatarModel.SendMessage("SetMotionHomePose");
		SetAvatarLocator(locator, avatarModel);

		return go;
	}

	static void SetAvatarLocator(Transform locator, AvatarModel avatarModel) {
		Transform t = avatarModel.transform;
		// The avatar becomes a sibling of the locator rather than its child, so copying
		// localPosition places it there, and the rotation lerp works in the same local space.
		t.parent = locator.parent;
		t.localPosition = locator.localPosition;
		t.localRotation = Quaternion.AngleAxis(
			180f, Vector3.up
		);
	}

	Transform FindEmptyLocator() {
		// Because avatars fill locators in order, the next free one is at index AvatarCount; for
		// example, 5 locators and 2 avatars give locator 2.
		if (avatarLocator.Count <= AvatarCount) return null; // 空席無し

		return avatarLocator[AvatarCount];
	}
}
