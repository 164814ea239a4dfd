// What the course select, hole select and golf course scenes hold besides their controllers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eagle;
using UnityEngine;

namespace Example
{
	public static class GolfScenes
	{
		/// <summary>The course select's map: a button for each course, and a return button.</summary>
		public static void CourseSelect(GameObject root)
		{
			foreach (var course in MasterDataManager.Instance.Get<CourseTable>().All())
			{
				Prefabs.Path(root.transform, "Course" + course.code).gameObject.AddComponent<CourseButton>().CourseNum = course.code;
			}
			// The return button and the back key go home.
			Prefabs.Set(Prefabs.Path(root.transform, "ReturnButton").gameObject.AddComponent<JumpScene>(), "sceneName", JumpScene.SceneName.MainMenu);
			Prefabs.Set(EngineHost.AddSceneComponent<JumpSceneAndroidBack>(root), "sceneName", JumpScene.SceneName.MainMenu);
		}

		/// <summary>
		/// The hole select's 2D UI camera, its area arrows and the icons of the areas beside it (their
		/// sprites named, the team event's icon hidden till an event shows it), the area's draggable
		/// panel (a screen and a half wide: at its ends the arrows give way to the areas' icons), the
		/// detail dialog's play button and the icons of the area's holes, normal and hard.
		/// </summary>
		public static void HoleSelect(GameObject root)
		{
			var camera = Prefabs.Path(root.transform, "2D UI Objects/2D UI Camera").gameObject;
			camera.layer = LayerMask.NameToLayer("2D UI");
			camera.AddComponent<UICamera>();
			Prefabs.Path(root.transform, "leftArrow").gameObject.AddComponent<AreaChangeButton>();
			Prefabs.Path(root.transform, "rightArrow").gameObject.AddComponent<AreaChangeButton>();
			Prefabs.Path(root.transform, "leftAreaIcon/Area Left Icon").gameObject.AddComponent<UISprite>();
			Prefabs.Path(root.transform, "rightAreaIcon/Area Right Icon").gameObject.AddComponent<UISprite>();
			var hud = root.GetComponent<HoleSelectHUD>();
			((List<string>)Prefabs.Field(hud, "areaIcons")).AddRange(MasterDataManager.Instance.Get<CourseTable>().All().Select(c => "Area" + c.code + " Icon"));
			((GameObject)Prefabs.Field(hud, "teamEventIcon")).SetActive(false);
			Prefabs.Path(root.transform, "2D UI Objects").gameObject.AddComponent<UIRoot>();
			var area = Prefabs.Path(root.transform, "Area Drag Panel").gameObject;
			area.AddComponent<UIPanel>();
			var contents = Prefabs.Path(area.transform, "Area Drag Panel Contents").gameObject;
			contents.AddComponent<BoxCollider>();
			contents.AddComponent<UIDragPanelContents>().draggablePanel = area.AddComponent<UIDraggablePanel>();
			var areaBackground = (Transform)Prefabs.Field(EngineHost.AddSceneComponent<HoleSelectAreaPanel>(area), "areaBackground");
			areaBackground.localScale = new Vector3(Screen.width * 1.5f, Screen.height, 1f);
			areaBackground.gameObject.AddComponent<UISprite>().pivot = UIWidget.Pivot.Left;
			var dialog = Prefabs.Path(root.transform, "holeDetailDialog").gameObject;
			Button(Prefabs.Path(dialog.transform, "PlayButton").gameObject, dialog, "OnStartHole");
			foreach (string background in new[] { "normalHoleRoot/Area Bg", "hardHoleRoot/Normal Root/Area Normal Bg", "hardHoleRoot/Hard Root/Area Hard Bg" })
			{
				Prefabs.Path(root.transform, background).gameObject.AddComponent<UITiledSprite>();
			}
			var atlas = Prefabs.Path(root.transform, "Hole Atlas").gameObject.AddComponent<UIAtlas>();
			int courseId = (int)SharedObjectManager.Get(CourseButton.sharedKeySelectCourse);
			foreach (var row in MasterDataManager.Instance.Get<HoleTable>().All().Where(h => h.master_course_code == courseId))
			{
				var icon = Prefabs.Path(root.transform, (row.IsNormal() ? "normalHoleRoot/Hole" : "hardHoleRoot/Hole") + row.hole_num);
				// The hole root, a part that the HUD holds, gets its icon root on first ask.
				icon.parent.gameObject.GetComponent<HoleIconRoot>();
				var board = Prefabs.Path(icon, "Board Root/Board").gameObject.AddComponent<UISprite>();
				board.atlas = atlas;
				icon.gameObject.AddComponent<UIImageButton>();
				Prefabs.Path(icon, "Hole Label").gameObject.AddComponent<UILabel>().text = row.hole_num.ToString();
				foreach (string part in new[] { "Medals/Medal1", "Medals/Medal2", "Medals/Medal3", "HoleIn1" })
				{
					Prefabs.Path(icon, part);
				}
				Prefabs.Path(icon, "Lock").gameObject.AddComponent<HoleLockButton>();
				var hole = icon.gameObject.AddComponent<Hole>();
				hole.holeNum = row.hole_num;
				hole.holeCategory = row.category;
			}
		}

		/// <summary>
		/// The golf course: its controller waits disabled for the loader. The prefabs it loads
		/// get the parts and effects they hold: the HUD's cameras, shot button and message
		/// receivers, the ball's effects (their prefabs out of sight), the play point board, and the
		/// effect sources.
		/// </summary>
		public static void GolfCourse(GameObject root)
		{
			root.GetComponent<GolfCourseController>().enabled = false;
			Prefabs.GolfCourseEvents();
			TeamScenes.TeamEventResult();
			const string path = "UIs/GolfCourseHUD/";
			var hudPrefab = Resources.Load<GolfCourseHUD>(path + "GolfCourseHUD").transform;
			if (hudPrefab.Find("2D UI Objects") != null)
			{
				return;
			}
			var camera2d = Prefabs.Path(hudPrefab, "2D UI Objects/2D UI Camera").gameObject;
			camera2d.layer = LayerMask.NameToLayer("2D UI");
			camera2d.AddComponent<UICamera>();
			var camera3d = Prefabs.Path(hudPrefab, "3D UI Objects/3D UI Camera").gameObject;
			camera3d.AddComponent<UICamera>();
			camera3d.AddComponent<Camera>();
			Prefabs.Path(Resources.Load<ShotGauge>(path + "2DParts/Shot Gauge UI").transform, "Shot Gauge Button Anchor/Shot Gauge Button Panel/Shot Button");
			Resources.Load<ShotTypeLabel>(path + "2DParts/Shot Type UI");
			Resources.Load<LandFormTexture>(path + "2DParts/Land Form Texture UI");
			Resources.Load<ShotResultUI>(path + "2DParts/Shot Result UI");
			Resources.Load<LieUI>(path + "2DParts/Lie UI");
			Resources.Load<HoleInformation>(path + "2DParts/Hole Information UI");
			Resources.Load<ClubTableUI>(path + "2DParts/Club Table UI");
			Resources.Load<CurveTypeTableUI>(path + "2DParts/Curve Type Table UI");
			Resources.Load<PlayPointDirector>(path + "2DParts/Pp Board");
			Prefabs.Hide(Resources.Load<GolfBallEffect>("GolfCourseObjects/GolfBall"), "recoverMpPrefab", "trailCommonPrefab", "trailNiceShotPrefab", "trailPuttingPrefab", "particlePrefab");

			var effect = Resources.Load("Effects/Effect") as GameObject;
			Prefabs.Set(Resources.Load<OneShotEffect>("GolfCourseObjects/OneShotEffect"), "effectSources",
				new[] { New<EffectSource>(new { id = EffectID.CupIn }) });
			var results = new List<GolfCourseResultEffectSource>();
			foreach (GolfCourseResultID id in Enum.GetValues(typeof(GolfCourseResultID)))
			{
				results.Add(New<GolfCourseResultEffectSource>(new { id, visualEffect = effect, removeDelay = 3f }));
			}
			Prefabs.Set(Resources.Load<GolfCourseResultEffect>("GolfCourseObjects/GolfCourseResultEffect"), "effectSources", results.ToArray());
			var skills = new List<SkillEffectSource>();
			foreach (SkillEffectID id in Enum.GetValues(typeof(SkillEffectID)))
			{
				skills.Add(New<SkillEffectSource>(new { id, visualEffect = effect, removeDelay = 1f }));
			}
			Prefabs.Set(Resources.Load<SkillEffect>("GolfCourseObjects/SkillEffect"), "effectSources", skills.ToArray());
		}

		/// <summary>An object of the type with the fields (private ones too) that the values name.</summary>
		static T New<T>(object values) where T : new()
		{
			var made = new T();
			foreach (PropertyInfo value in values.GetType().GetProperties())
			{
				Prefabs.Set(made, value.Name, value.GetValue(values));
			}
			return made;
		}



		static void Button(GameObject button, GameObject target, string functionName)
		{
			var message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = functionName;
		}
	}
}
