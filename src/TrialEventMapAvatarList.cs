/*
 * Places 3D avatars over stage markers on the trial event map UI. Each marker registered with
 * AddStageAvatarLocator gets a paired locator under stageLocatorRoot. LateUpdate moves every
 * paired locator to the marker's on-screen spot as seen by the child avatar camera. Player and
 * member avatars are built from the prefab and parented to the locator for their stage number;
 * members are added one per second after their equipment is fetched.
 */
using UnityEngine;
using Eagle;
using System.Collections;
using System.Collections.Generic;
using Solleren.Eagle.ISystem;
using Solleren.Eagle.Network;
using Eagle.Result;
using CharacterInfo = Solleren.Eagle.Network.CharacterInfo;

public class TrialEventMapAvatarList : MonoBehaviour
{
	private const float avatarPositionZ = 5f;
	private const float addMemberAvatarInterval = 1.0f;
	
	/// <summary>
	/// Pairs a UI stage marker with the world transform that avatars for that stage are parented
	/// to.
	/// </summary>
	private class LocatorData
	{
		public Transform stageLocator;
		public Transform avatarLocator;
	}

	[SerializeField]
	private GameObject avatarPrefab;
	
	[SerializeField]
	private Transform stageLocatorRoot;

	private Camera avatarCamera;

	/// <summary>
	/// The index is the stage number minus one, so the order of registration fixes the stage
	/// numbering.
	/// </summary>
	private List<LocatorData> locatorList;

	private static readonly Vector3 enemyStagePositionOffset = new Vector3(-0.3f, 0f, 0f);
	private static readonly Vector3 memberAvatarPositionOffset = new Vector3(-1f, -0.1f, 0f);

	public Camera UiCamera
	{
		get;
		set;
	}

	private void Awake()
	{
		this.avatarCamera = this.GetComponentInChildren<Camera>();
		this.locatorList = new List<LocatorData>();
	}

	private void LateUpdate()
	{
		UpdateAvatarLocator();
	}

	/// <summary>
	/// UiCamera must be set before this runs with locators present. Example: an avatar camera at
	/// local z -10 gives a depth of 15 in front of that camera.
	/// </summary>
	public void UpdateAvatarLocator()
	{
		foreach (var locatorData in this.locatorList)
		{
			// UI の Stage Locator の位置を viewport 座標で取得
			var viewportPos = UiCamera.WorldToViewportPoint(locatorData.stageLocator.position);

			// avatar camera から見ての avatarPositionZ 距離の座標に変換してアバターの Locator の座標を決める
			viewportPos.z = -avatarCamera.transform.localPosition.z + avatarPositionZ;
			locatorData.avatarLocator.position = avatarCamera.ViewportToWorldPoint(viewportPos);
		}
	}

	/// <summary>
	/// Names come from the count after adding, so the first locator becomes Stage Locator01.
	/// </summary>
	public void AddStageAvatarLocator(Transform stageLocator)
	{
		var data = new LocatorData();
		data.stageLocator = stageLocator;
		data.avatarLocator = new GameObject().transform;

		this.locatorList.Add(data);
		data.avatarLocator.gameObject.name = string.Format("Stage Locator{0:D2}", this.locatorList.Count);
		data.avatarLocator.SetParentInitialize(this.stageLocatorRoot);
	}

	public void ShowPlayerAvatar(int stageNumber, bool isEnemyStage, CharacterInfo character, CharacterEquipmentInfo equipment)
	{
		var avatar = AddAvatar(stageNumber, character, equipment);

		// 敵ステージの場合はアバターをずらす
		if (isEnemyStage && avatar != null)
		{
			avatar.transform.localPosition = avatar.transform.localPosition + enemyStagePositionOffset;
		}
	}

	public void ShowMembersAvatar(List<TrialEventMemberStageInfo> memberStageList)
	{
		this.StartCoroutine(ShowMembersAvatarCoroutine(memberStageList));
	}

	/// <summary>
	/// Waits one second before each member, including the first.
	/// </summary>
	private IEnumerator ShowMembersAvatarCoroutine(List<TrialEventMemberStageInfo> memberStageList)
	{
		foreach (var memberStage in memberStageList)
		{
			yield return new WaitForSeconds(addMemberAvatarInterval);
			AddMemberAvatar(memberStage.stageLogInfo.TrialEventStageNumber, memberStage.characterInfo);
		}
	}

	/// <summary>
	/// Fetches the member's equipment before building the avatar, and the owner check skips the
	/// build once this object has been destroyed. StartTask is given a callback that reissues the
	/// same request.
	/// </summary>
	private void AddMemberAvatar(int stageNumber, CharacterInfo character)
	{
		var webApi = WebAPIManager.GetInstance().WebAPI;
		var owner = this.gameObject;
		var task = webApi.Interface
			.ListCharacterEquipmentAsync(character.Id)
			.OnComplete(t =>
			{
				if (t.IsCompleted && owner != null)
				{
					var avatar = this.AddAvatar(stageNumber, character, t.Result.CharacterEquipmentInfo);
					// Member avatars are offset so they do not overlap the player's avatar on the
					// same stage; a stage with no locator shows none.
					if (avatar != null)
					{
						avatar.transform.localPosition = avatar.transform.localPosition + memberAvatarPositionOffset;
					}
				}
			});
		webApi.StartTask(task, () => AddMemberAvatar(stageNumber, character));
	}

	/// <summary>
	/// Stage numbers start at 1; a number with no registered locator returns null and no avatar is
	/// built.
	/// </summary>
	private TrialEventMapAvatar AddAvatar(int stageNumber, CharacterInfo character, CharacterEquipmentInfo equipment)
	{
		int index = stageNumber - 1;
		if (index < 0 || index >= this.locatorList.Count) return null;
		var locatorData = this.locatorList[index];
		if (locatorData == null) return null;

		Solleren.Eagle.Network.GENDER gender = (Solleren.Eagle.Network.GENDER)character.Gender;
		var avatar = this.CreateAvatar(gender, equipment).GetComponent<TrialEventMapAvatar>();
		avatar.CharacterInfo = character;
		avatar.EquipmentInfo = equipment;
		avatar.Camera = this.avatarCamera;

		avatar.transform.SetParentInitialize(locatorData.avatarLocator);
		return avatar;
	}

	/// <summary>
	/// The default golf club is forced on, and the model is sent SetMotionHomePose after it is
	/// generated.
	/// </summary>
	private GameObject CreateAvatar(Solleren.Eagle.Network.GENDER gender, CharacterEquipmentInfo equipment)
	{
		var avatarObject = Instantiate(this.avatarPrefab) as GameObject;
		var avatarModel = avatarObject.GetComponent<AvatarModel>();
		avatarModel.Gender = gender;
		avatarModel.IsDefaultGolfClub = true;
		avatarModel.GenerateAvatar(equipment);
		avatarModel.SendMessage("SetMotionHomePose");
		return avatarObject;
	}
}
