/*
 * Builds the hole selection screen for the course whose id was stored under
 * CourseButton.sharedKeySelectCourse. Awake reads that id and the unlocked hole list, then sets up
 * the neighbour area icons, the area labels, the team event marker and the tutorial variables.
 * Start then picks the normal or hard hole layout and loads that course's background atlas. Moving
 * to the previous or next area stores the new id under the same key and reloads this scene. The
 * return button first closes any open dialog, and only then leaves for course select.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Eagle;
using Eagle.UI;
using Solleren.Eagle.Network;

public class HoleSelectHUD : UIBehaviour
{
	[SerializeField] private GameObject normalHoleRoot;
	[SerializeField] private GameObject hardHoleRoot;
	[SerializeField] private HoleDetailDialog holeDetailDialog;
	[SerializeField] private UILabel	areaNumberLabel;
	[SerializeField] private UILabel	areaNameLabel;
	[SerializeField] private GameObject leftArrow;
	[SerializeField] private GameObject leftAreaIcon;
	[SerializeField] private GameObject	rightArrow;
	[SerializeField] private GameObject	rightAreaIcon;
	[SerializeField] private List<string> areaIcons = new List<string>();
	[SerializeField] private GameObject teamEventIcon;
	[SerializeField] private GameObject hole1Button;
	[SerializeField] private GameObject hole2Button;
	[SerializeField] private Transform ui2dCamera;
	
	
	//--------------------------
	//	Parameters
	//--------------------------
	private int courseID;
	private List<int> unlockedHoleIds;
	private int unlockedMaxAreaId;
	
	private const int unlockedMinAreaId = 1;
	
	/// <summary>
	/// Counts up from area 1 while some unlocked hole belongs to the next course. With unlocked
	/// holes in courses 1, 2 and 3 it returns 3. With holes in 1 and 3 only, it stops at 1.
	/// </summary>
	private int GetUnlockedMaxAreaId()
	{
		var holeInfos = CharacterHoleInfo.GetUnlockedHoleInfoList();
		int areaId = unlockedMinAreaId;
		
		while(holeInfos.Exists(info => { 
			return info.GetHoleData().master_course_code == (areaId + 1);
		})) {
			areaId++;
		}
		
		return areaId;
	}
	
	//--------------------------
	//	main
	//--------------------------
	void Awake()
	{
		TutorialManager.Instance.SetUpTutorial(null);
		TutorialManager.Instance.AttachCover(this.ui2dCamera);
		// The cast assumes an int was registered under this key before the scene loaded.
		courseID = (int)SharedObjectManager.Get(CourseButton.sharedKeySelectCourse);
		unlockedHoleIds = CharacterHoleInfo.GetUnlockedHoleCodes();
		// Must run before InitAreaIcon, which compares against this value.
		unlockedMaxAreaId = GetUnlockedMaxAreaId();
		
		// 2D Objectを取ってくる
		Load2DUIObjects();
		
		InitAreaIcon();
		InitAreaName(courseID);
		UpdateTeamEventUI(courseID);
		
		// Tutorial variables are filled only while a tutorial FSM exists.
		if(TutorialManager.Instance.Fsm != null) {
			this.SetFsmVariables();
		}
	}
	
	void Start()
	{
		UpdateHoleInfo();
	}
	
	
	
	//--------------------------
	//	methods
	//--------------------------
	void Load2DUIObjects()
	{
		// Header and guild chat UIs are loaded as children of the UICamera found under the "2D UI
		// Objects" child.
		UICamera ui2dCam = this.transform.Find("2D UI Objects").GetComponentInChildren<UICamera>();
		Transform parent = ui2dCam.transform;
		LoadChildUI(parent, "UIs/HeaderUI/Header UI");
		LoadChildUI(parent, GuildChatUI.chatUIPath);
		// The detail dialog starts closed. OnHoleButtonClick opens it.
		holeDetailDialog.gameObject.SetActive(false);
	}
	
	void SetFsmVariables()
	{
		var vars = TutorialManager.Instance.Fsm.FsmVariables;
		vars.GetFsmGameObject("hud").Value = gameObject;
		vars.GetFsmGameObject("InfoDialogPlayButton").Value = holeDetailDialog.PlayButton;
		vars.GetFsmGameObject("hole1button").Value = this.hole1Button;
		vars.GetFsmGameObject("hole2button").Value = this.hole2Button;
	}
	
	bool IsHardModeUnlocked()
	{
		// Once the hard mode flag has been saved, the hard layout is shown for every course,
		// whatever its holes.
		if(PlayerPrefsManager.GetInt(PlayerPrefsManager.CharacterKey.HardModeAppearance) != 0) {
			return true;
		}
		
		// Without the flag, hard mode needs at least one unlocked hole that has the HARD category
		// in this course.
		var hardIds = MasterDataManager.Instance.Get<HoleTable>()
			.All()
				.Where(h => h.master_course_code == courseID && h.category == HOLE_CATEGORY.HARD)
					.Select(h => h.code)
						.ToList();
		
		return hardIds.Exists(id => unlockedHoleIds.Contains(id));
	}
	
	public void UpdateHoleInfo()
	{
		if(IsHardModeUnlocked()) {
			this.hardHoleRoot.SetActive(true);
			this.normalHoleRoot.SetActive(false);
			
			// The atlas name is the course id padded to two digits: course 3 loads
			// "HoleChoiceBG03". If nothing loads, the sprites keep their current atlas.
			var bgAssets = Resources.Load(string.Format("UIs/HoleSelectHUD/Atlas/HoleChoiceBG{0:D2}", courseID)) as GameObject;
			if(bgAssets != null) {
				var normalBG = hardHoleRoot.transform.FindChild("Normal Root/Area Normal Bg").GetComponent<UITiledSprite>();
				normalBG.atlas = bgAssets.GetComponent<UIAtlas>();
				var hardBG = hardHoleRoot.transform.FindChild("Hard Root/Area Hard Bg").GetComponent<UITiledSprite>();
				hardBG.atlas = bgAssets.GetComponent<UIAtlas>();
			}
			
			// Called after the hard root is active, so the tweens it enables can run.
			this.BeginHardModeAppearance();
		}
		else {
			this.hardHoleRoot.SetActive(false);
			this.normalHoleRoot.SetActive(true);
			
			var normalBG = normalHoleRoot.transform.FindChild("Area Bg").GetComponent<UITiledSprite>();
			var bgAssets = Resources.Load(string.Format("UIs/HoleSelectHUD/Atlas/HoleChoiceBG{0:D2}", courseID)) as GameObject;
			if(bgAssets != null) {
				normalBG.atlas = bgAssets.GetComponent<UIAtlas>();
			}
		}
	}
	
	void BeginHardModeAppearance()
	{
		// Runs only the first time: it saves the flag, then enables the TweenPosition on each
		// direct child of the hard root that has one. Later visits show the layout without the
		// slide-in.
		if(PlayerPrefsManager.GetInt(PlayerPrefsManager.CharacterKey.HardModeAppearance) == 0) {
			PlayerPrefsManager.SetInt(PlayerPrefsManager.CharacterKey.HardModeAppearance, 1);
			
			foreach (Transform trans in hardHoleRoot.transform) {
        var tweener = trans.GetComponent<TweenPosition>();
      
        if (!tweener) {
					continue;
				}

        tweener.enabled = true;
			}
		}
	}
	
	void OnPressReturnButton()
	{
		// Back closes the detail dialog first, then the unlock information dialog, and only then
		// leaves the scene.
		if(this.holeDetailDialog.gameObject.activeSelf) {
			this.holeDetailDialog.gameObject.SetActive(false);
			return;
		}
		if(HoleUnlockInformationDialog.IsOpened) {
			HoleUnlockInformationDialog.Close();
			return;
		}
		
		SceneSelector.LoadCourseSelect();
	}

	void OnHoleButtonClick(CharacterHoleInfo holeInfo)
	{
		// Clicks are ignored while the detail dialog is open.
		if (holeDetailDialog.gameObject.activeSelf) {
			return;
		}
		
		// Resetting the scale tween before activation lets the dialog's opening animation play
		// again.
		this.holeDetailDialog.ResetTweenScale();
		this.holeDetailDialog.gameObject.SetActive(true);
		this.holeDetailDialog.SetHoleInformation(holeInfo);
		
		// Lets the tutorial FSM react to the dialog opening.
		TutorialManager.Instance.SendEvent("OPEN HOLE INFO DIALOG", false);
	}

	string GetAreaIcon(int courseId)
	{
		// Course 1 maps to areaIcons[0]. Ids past the end of the list give an empty string, and
		// the callers then disable the sprite.
		int index = courseId - 1;
		if (index >= areaIcons.Count) {
			return string.Empty;
		}

		return areaIcons[index];
	}

	void InitAreaIcon()
	{
		//左のエリア
		if (this.courseID <= unlockedMinAreaId) {
			// There is no area before the minimum, so the left icon is hidden.
			leftAreaIcon.SetActive(false);
		} else {
			string areaName = GetAreaIcon(this.courseID - 1);
			UISprite areaIcon = leftAreaIcon.transform.FindChild("Area Left Icon").GetComponent<UISprite>();
			areaIcon.enabled = !string.IsNullOrEmpty(areaName);
			areaIcon.spriteName = areaName;
		}
		
		//右のエリア
		if (this.courseID >= unlockedMaxAreaId) {
			rightAreaIcon.SetActive(false);
		} else {
			string areaName = GetAreaIcon(this.courseID + 1);
			UISprite areaIcon = rightAreaIcon.transform.FindChild("Area Right Icon").GetComponent<UISprite>();
			areaIcon.enabled = !string.IsNullOrEmpty(areaName);
			areaIcon.spriteName = areaName;
		}
	}
	
	public void LoadPrevHoleSelectScene()
	{
		// Both bounds checks match InitAreaIcon, so a hidden icon and a blocked move agree.
		if(this.courseID <= unlockedMinAreaId) {
			return;
		}
		
		LoadHoleSelectScene(this.courseID - 1);
	}
	
	public void LoadNextHoleSelectScene()
	{
		if(this.courseID >= unlockedMaxAreaId) {
			return;
		}
		
		LoadHoleSelectScene(this.courseID + 1);
	}
	
	void LoadHoleSelectScene(int courseNum)
	{
		// The move also requires the target course to be among the unlocked course codes.
		if (!CharacterHoleInfo.GetUnlockedCourseCodes().Contains(courseNum)) {
			return;
		}
		
		// Awake reads the course id back from this key after the reload.
		SharedObjectManager.Register(CourseButton.sharedKeySelectCourse, courseNum);
		SceneSelector.LoadHoleSelect();
	}
	
	/// <summary>
	/// On the active side, the area icon replaces the arrow, and the other side shows its arrow.
	/// When both flags are true, only the right side is changed. At the ends of the unlocked range,
	/// the area icon is forced off.
	/// </summary>
	public void SetActiveGuideIcon(bool leftActive, bool rightActive)
	{
		if (leftActive)
		{
			if (!rightActive)
			{
				leftArrow.SetActive(false);
				leftAreaIcon.SetActive(true);
			}
		}
		else
		{
			if (!rightActive)
			{
				leftArrow.SetActive(true);
				leftAreaIcon.SetActive(false);
			}
		}
		
		if (rightActive)
		{
			if (!leftActive)
			{
				leftArrow.SetActive(true);
				leftAreaIcon.SetActive(false);
			}
			
			rightArrow.SetActive(false);
			rightAreaIcon.SetActive(true);
		}
		else
		{
			if (!leftActive)
			{
				leftArrow.SetActive(true);
				leftAreaIcon.SetActive(false);
			}
			
			rightArrow.SetActive(true);
			rightAreaIcon.SetActive(false);
		}
		
		if (this.courseID >= unlockedMaxAreaId)
		{
			rightAreaIcon.SetActive(false);
		}
		
		if (this.courseID <= unlockedMinAreaId)
		{
			leftAreaIcon.SetActive(false);
		}
	}
	
	void InitAreaName(int courseID)
	{
		var courseMaster = MasterDataManager.Instance.Get<CourseTable>();
		var courseData = courseMaster.Get(courseID);
		areaNumberLabel.text = string.Format("エリア{0}", courseID);
		areaNameLabel.text = courseData.name;
	}
	
	void UpdateTeamEventUI(int courseCode)
	{
		// With no current team event, the icon keeps its current state.
		TEAM_EVENT_DATA data = TeamEventTable.CurrentEvent;
		
		if (data == null) {
			return;
		}
		
		// Shown only when this course is the event's current target course.
		teamEventIcon.SetActive(data.CurrentTargetCourseCode == courseCode);
	}
}
