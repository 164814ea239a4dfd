// The replay battle's scenes as their files hold them: the hole set select HUD with its button and card prefabs and the class reward window.
using UnityEngine;

namespace Example
{
	public static partial class Prefabs
	{
		const string HoleSetSelectPath = "UIs/ReplayHoleSetSelectHUD/";

		/// <summary>
		/// The ReplayHoleSetSelect scene instantiates its HUD: the 2D UI camera with the class button,
		/// the hole set table and its button prefab, and the class reward window, closed, with its
		/// class cards, marker and reward cards.
		/// </summary>
		public static void ReplayHoleSetSelect(GameObject root)
		{
			var hud = Resources.Load<ReplayHoleSetSelectHUD>(HoleSetSelectPath + "ReplayHoleSetSelectHUD");
			if (hud.transform.Find("2D UI Objects") == null)
			{
				var camera = Child(Child(hud.transform, "2D UI Objects"), "2D UI Camera").gameObject;
				camera.layer = LayerMask.NameToLayer("2D UI");
				camera.AddComponent<UICamera>();
				Button(Child(camera.transform, "Class Button").gameObject, hud.gameObject, "OnClassButton");
				var table = (HoleSetButtonTable)Field(hud, "holeSetButtonTable");
				table.gameObject.AddComponent<UITable>();
				Set(table, "holeSetButtonPrefab", Resources.Load<HoleSetButton>(HoleSetSelectPath + "Hole Set Button").gameObject);
				var window = (ClassRewardWindow)Field(hud, "classRewardWindow");
				var classSet = EngineHost.AddSceneComponent<ClassSetRoot>(Child(window.transform, "Class Set Root").gameObject);
				Replace(classSet, "classCardPrefab", Resources.Load<ClassRewardCard>(HoleSetSelectPath + "Class Reward Card").gameObject);
				Replace(classSet, "classMarkerPrefab", Resources.Load<ClassMarker>(HoleSetSelectPath + "Class Marker").gameObject);
				var detail = (RewardDetailRoot)Field(window, "rewardDetailRoot");
				Replace(detail, "equipmentCardPrefab", Resources.Load<RewardEquipmentCard>(HoleSetSelectPath + "Reward Equipment Card").gameObject);
				Replace(detail, "itemCardPrefab", Resources.Load<RewardItemCard>(HoleSetSelectPath + "Reward Item Card").gameObject);
				window.gameObject.SetActive(false);
				// The event's mini panel comes from an asset bundle while an event is held.
				Set(hud, "eventMiniPanelPath", "UIs/ReplayHoleSetSelectHUD/EventMiniPanel");
			}
			Replace(root.GetComponent<InstantiatePrefab>(), "prefab", hud.gameObject);
		}
	}
}
