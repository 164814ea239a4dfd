// What the course select, hole select and golf course scenes hold besides their controllers.
using System.Linq;
using Eagle;
using UnityEngine;

namespace Example
{
	public static class GolfScenes
	{
		/// <summary>The objects that the scene's controllers find when they wake.</summary>
		public static void Before(string scene, GameObject root)
		{
			if (scene == "HoleSelect")
			{
				var camera = new GameObject("2D UI Camera").AddComponent<UICamera>();
				camera.gameObject.layer = LayerMask.NameToLayer("2D UI");
				camera.transform.parent = new GameObject("2D UI Objects").transform;
				camera.transform.parent.parent = root.transform;
			}
		}

		/// <summary>The rest of the scene's objects, some on the objects its controllers hold.</summary>
		public static void After(string scene, GameObject root)
		{
			switch (scene)
			{
			case "CourseSelect":
				// A button for each course on the map.
				foreach (var course in MasterDataManager.Instance.Get<CourseTable>().All())
				{
					var button = new GameObject("Course" + course.code).AddComponent<CourseButton>();
					button.CourseNum = course.code;
					button.transform.parent = root.transform;
				}
				break;
			case "HoleSelect":
				BuildHoleSelect(root);
				break;
			}
		}

		static void BuildHoleSelect(GameObject root)
		{
			// The area arrows and the detail dialog's buttons.
			root.transform.Find("leftArrow").gameObject.AddComponent<AreaChangeButton>();
			root.transform.Find("rightArrow").gameObject.AddComponent<AreaChangeButton>();
			var dialog = root.transform.Find("holeDetailDialog").gameObject;
			Button(dialog.transform.Find("PlayButton").gameObject, dialog, "OnStartHole");
			// The icons of the course's holes: the normal ones, then the hard ones.
			int courseId = (int)SharedObjectManager.Get(CourseButton.sharedKeySelectCourse);
			var atlas = new GameObject("Hole Atlas").AddComponent<UIAtlas>();
			atlas.transform.parent = root.transform;
			foreach (var category in new[] { HOLE_CATEGORY.NORMAL, HOLE_CATEGORY.HARD })
			{
				var holeRoot = root.transform.Find(category == HOLE_CATEGORY.NORMAL ? "normalHoleRoot" : "hardHoleRoot");
				holeRoot.gameObject.AddComponent<HoleIconRoot>();
				var rows = MasterDataManager.Instance.Get<HoleTable>().All().Where(h => h.master_course_code == courseId && h.category == category);
				foreach (var row in rows)
				{
					var icon = (GameObject)Object.Instantiate(Resources.Load("UIs/HoleSelectHUD/Hole Icon"));
					icon.name = "Hole" + row.hole_num;
					icon.transform.parent = holeRoot;
					new GameObject("Lock").AddComponent<HoleLockButton>().transform.parent = icon.transform;
					icon.transform.Find("Board Root/Board").gameObject.AddComponent<UISprite>().atlas = atlas;
					var hole = icon.GetComponent<Hole>();
					hole.holeNum = row.hole_num;
					hole.holeCategory = category;
				}
			}
		}

		static void Button(GameObject button, GameObject target, string functionName)
		{
			var message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = functionName;
		}
	}
}
