/*
 * Places 3D avatars over stage markers on a trial map. Each registered stage locator gets a paired
 * empty transform under stageLocatorRoot. Every LateUpdate projects the stage locator through
 * UiCamera into viewport space and back out through the child avatar camera at a fixed depth, so
 * the avatars follow the UI markers. Avatars attach to a pair by a stage number starting at 1, in
 * registration order. Team members appear one per second, each after its equipment is fetched from
 * the web API.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Eagle;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using CharacterInfo = Solleren.Eagle.Network.CharacterInfo;

public class TrialMapAvatarList : MonoBehaviour {
	/// <summary>
	/// Depth for the projection; with the camera at local z -10 the viewport z becomes 15.
	/// </summary>
	private const float avatarPositionZ = 5f;
	private const float addMemberAvatarInterval = 1f;
	private static readonly Vector3 enemyStagePositionOffset = new Vector3(-0.3f, 0, 0);
	private static readonly Vector3 memberAvatarPositionOffset = new Vector3(-1f, -0.1f, 0);

	[SerializeField]
	private GameObject avatarPrefab = null;
	[SerializeField]
	private Transform stageLocatorRoot = null;

	private Camera avatarCamera;
	private List<LocatorData> locatorList;

	/// <summary>
	/// Must be set before LateUpdate runs with any registered locator.
	/// </summary>
	public Camera UiCamera {
		get;
		set;
	}

	void Awake() {
		avatarCamera = GetComponentInChildren<Camera>();
		locatorList = new List<LocatorData>();
	}

	void LateUpdate() {
		UpdateAvatarLocator();
	}

	/// <summary>
	/// アバターの座標をアップデート
	/// </summary>
	public void UpdateAvatarLocator() {
		foreach ( var locatorData in locatorList ) {
			var point = UiCamera.WorldToViewportPoint(locatorData.stageLocator.position);
			point.z = ( -1 * avatarCamera.transform.localPosition.z ) + avatarPositionZ;
			locatorData.avatarLocator.position = avatarCamera.ViewportToWorldPoint(point);
		}
	}

	/// <summary>
	/// アバターの表示位置を追加
	/// </summary>
	/// <param name="stageLocator">ステージ上の位置</param>
	public void AddStageAvatarLocator(Transform stageLocator) {
		var locatorData = new LocatorData();
		locatorData.stageLocator = stageLocator;
		locatorData.avatarLocator = new GameObject().transform;
		locatorList.Add(locatorData);
		// The name uses the count after adding, so the first locator is "Stage Locator01".
		locatorData.avatarLocator.gameObject.name = string.Format("Stage Locator{0:D2}", locatorList.Count);
		locatorData.avatarLocator.SetParentInitialize(stageLocatorRoot);
	}

	/// <summary>
	/// プレイヤーアバターを表示
	/// </summary>
	/// <param name="stageNumber">ステージ番号</param>
	/// <param name="character">キャラクター情報</param>
	/// <param name="equipment">装備情報</param>
	public void ShowPlayerAvatar(int stageNumber, bool isEnemyStage, CharacterInfo character, CharacterEquipmentInfo equipment) {
		TrialMapAvatar avatar = AddAvatar(stageNumber, character, equipment);
		// Enemy stages shift the player 0.3 left.
		if( isEnemyStage && avatar != null ) avatar.transform.localPosition += enemyStagePositionOffset;
	}

	/// <summary>
	/// チームメンバーのアバターを表示
	/// </summary>
	/// <param name="memberStageList">ステージに設置するメンバーのリスト</param>
	public void ShowMembersAvatar(List<TrialMemberStageInfo> memberStageList) {
		StartCoroutine(ShowMembersAvatarCoroutine(memberStageList));
	}

	private IEnumerator ShowMembersAvatarCoroutine(List<TrialMemberStageInfo> memberStageList) {
		foreach( var memberStage in memberStageList){
			// The wait comes before each member, so even the first one appears after one second.
			yield return new WaitForSeconds(addMemberAvatarInterval);
			AddMemberAvatar(memberStage.stageNumber,memberStage.characterInfo);
		}
	}
	
	private void AddMemberAvatar(int stageNumber, CharacterInfo character) {
		WebAPI webAPI = WebAPIManager.GetInstance().WebAPI;
		// Captured so the callback can skip its work when this object has been destroyed, since
		// Unity's == treats a destroyed object as null.
		GameObject go = gameObject;
		webAPI.StartTask(
			webAPI.Interface.ListCharacterEquipmentAsync(character.Id)
			.OnComplete((Task<ListCharacterEquipmentResponse> t) => {
				if( t.IsCompleted && go != null ) {
					TrialMapAvatar avatar = AddAvatar(stageNumber, character, t.Result.CharacterEquipmentInfo);
					// AddAvatar gives null for an unknown stage, which shows no avatar.
					if( avatar != null ) avatar.transform.localPosition += memberAvatarPositionOffset;
				}
			}
		),()=> {
		  // This second callback issues the same request again for the same member.
		  AddMemberAvatar(stageNumber, character);
		});
	}

	/// <summary>
	/// ステージにアバターを追加し表示
	/// </summary>
	/// <param name="stageNumber">ステージ番号</param>
	/// <param name="character">キャラクター情報</param>
	/// <param name="equipment">装備情報</param>
	/// <returns>追加したアバター</returns>
	private TrialMapAvatar AddAvatar(int stageNumber, CharacterInfo character, CharacterEquipmentInfo equipment) {
		// Stage numbers start at 1: stage 1 is index 0, while 0 or any number past the list count
		// returns null.
		int stageIndex = stageNumber - 1;
		if( stageIndex < 0 || locatorList.Count <= stageIndex ) return null;
			
		LocatorData locatorData = locatorList[stageIndex];
		if( locatorData == null ) return null;
		
		GENDER gender = (GENDER)(character.Gender);
		TrialMapAvatar avatar = CreateAvatar(gender,equipment).GetComponent<TrialMapAvatar>();
		avatar.CharacterInfo = character;
		avatar.EquipmentInfo = equipment;
		avatar.Camera = avatarCamera;
		// The avatar is parented to the locator that LateUpdate moves, so it follows the stage
		// marker.
		avatar.transform.SetParentInitialize(locatorData.avatarLocator);
		return avatar;
	}
	
	/// <summary>
	/// プレイヤーアバタープレハブ生成
	/// </summary>
	/// <param name="gender">性別</param>
	/// <param name="equipment">装備情報</param>
	/// <returns>生成したアバター</returns>
	GameObject CreateAvatar(GENDER gender, CharacterEquipmentInfo equipment) {
		GameObject go = Instantiate(avatarPrefab) as GameObject;
		AvatarModel avatarModel = go.GetComponent<AvatarModel>();
		avatarModel.Gender = gender;
		avatarModel.IsDefaultGolfClub = true;
		avatarModel.GenerateAvatar(equipment);
		avatarModel.SendMessage("SetMotionHomePose");
		return go;
	}

	private class LocatorData	{
		public Transform stageLocator,avatarLocator;
	}
}
