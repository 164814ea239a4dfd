// What the course select, hole select and golf course scenes hold besides their controllers.
using System.Linq;
using Eagle;
using UnityEngine;

namespace Example
{
	public static class GolfScenes
	{
		/// <summary>The course select's map: a button for each course.</summary>
		public static void CourseSelect(GameObject root)
		{
			foreach (var course in MasterDataManager.Instance.Get<CourseTable>().All())
			{
				Child(root.transform, "Course" + course.code).gameObject.AddComponent<CourseButton>().CourseNum = course.code;
			}
		}

		/// <summary>
		/// The hole select's 2D UI camera, its area arrows, the detail dialog's play button and the
		/// icons of the area's holes, normal and hard.
		/// </summary>
		public static void HoleSelect(GameObject root)
		{
			var camera = Child(root.transform, "2D UI Objects/2D UI Camera").gameObject;
			camera.layer = LayerMask.NameToLayer("2D UI");
			camera.AddComponent<UICamera>();
			Child(root.transform, "leftArrow").gameObject.AddComponent<AreaChangeButton>();
			Child(root.transform, "rightArrow").gameObject.AddComponent<AreaChangeButton>();
			var dialog = Child(root.transform, "holeDetailDialog").gameObject;
			Button(Child(dialog.transform, "PlayButton").gameObject, dialog, "OnStartHole");
			foreach (string background in new[] { "normalHoleRoot/Area Bg", "hardHoleRoot/Normal Root/Area Normal Bg", "hardHoleRoot/Hard Root/Area Hard Bg" })
			{
				Child(root.transform, background).gameObject.AddComponent<UITiledSprite>();
			}
			var atlas = Child(root.transform, "Hole Atlas").gameObject.AddComponent<UIAtlas>();
			int courseId = (int)SharedObjectManager.Get(CourseButton.sharedKeySelectCourse);
			foreach (var row in MasterDataManager.Instance.Get<HoleTable>().All().Where(h => h.master_course_code == courseId))
			{
				var icon = Child(root.transform, (row.IsNormal() ? "normalHoleRoot/Hole" : "hardHoleRoot/Hole") + row.hole_num);
				// The hole root, a part that the HUD holds, gets its icon root on first ask.
				icon.parent.gameObject.GetComponent<HoleIconRoot>();
				var board = Child(icon, "Board Root/Board").gameObject.AddComponent<UISprite>();
				board.atlas = atlas;
				icon.gameObject.AddComponent<UIImageButton>();
				Child(icon, "Hole Label").gameObject.AddComponent<UILabel>().text = row.hole_num.ToString();
				foreach (string part in new[] { "Medals/Medal1", "Medals/Medal2", "Medals/Medal3", "HoleIn1" })
				{
					Child(icon, part);
				}
				Child(icon, "Lock").gameObject.AddComponent<HoleLockButton>();
				var hole = icon.gameObject.AddComponent<Hole>();
				hole.holeNum = row.hole_num;
				hole.holeCategory = row.category;
			}
		}

		/// <summary>The object at the path under the parent, made where it is not yet there.</summary>
		static Transform Child(Transform parent, string path)
		{
			foreach (string name in path.Split('/'))
			{
				var child = parent.Find(name);
				if (child == null)
				{
					child = new GameObject(name).transform;
					child.parent = parent;
				}
				parent = child;
			}
			return parent;
		}

		static void Button(GameObject button, GameObject target, string functionName)
		{
			var message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = functionName;
		}
	}
}
