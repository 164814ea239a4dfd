// The support area's parts of scenes as their files hold them: the title's Play Games button, the config's volume rows.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static class SupportScenes
	{
		public static void Build(string scene, GameObject root)
		{
			if (scene == "Title")
			{
				// The Play Games button opens the leaderboard.
				root.transform.Find("googlePlayGameServiceAchievementsButton").gameObject.AddComponent<ShowLeaderBoardButton>();
			}
			if (scene == "Config")
			{
				// A row for music and one for sound effects: a slider that tells the row of a change,
				// a mute button and three bars.
				foreach (string type in new[] { "BGM", "SE" })
				{
					var row = new GameObject(type + " Volume");
					row.SetActive(false);
					row.transform.parent = root.transform;
					var volume = EngineHost.AddSceneComponent<Volume>(row);
					Set(volume, "type", Enum.Parse(volume.GetType().GetField("type", Fields).FieldType, type));
					var bars = new List<UISprite>();
					for (int i = 1; i <= 3; i++)
					{
						var bar = new GameObject("bar" + i).AddComponent<UISprite>();
						bar.transform.parent = row.transform;
						bars.Add(bar);
					}
					Set(volume, "volumeSprites", bars);
					row.transform.Find("slider").GetComponent<UISlider>().eventReceiver = row;
					row.SetActive(true);
				}
			}
		}

		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>A serialized field of a component, as the scene file sets it.</summary>
		static void Set(Component component, string field, object value)
		{
			component.GetType().GetField(field, Fields).SetValue(component, value);
		}
	}
}
