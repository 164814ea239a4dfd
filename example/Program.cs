// The start: the server stand-in in this process, the Title scene, the frame loop, and typed commands in place of a finger and a screen.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Server;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		const string Help = "commands: tap <path> [message] | press <path> [seconds] | type <path> <text> | slide <path> <value> | drag <path> <dx> [dy] | back | wait <seconds> | tree | quit  (quote a path with spaces)";

		/// <summary>
		/// With "--player", the device has logged in before as a player with a character whose
		/// tutorial is done; with "--event" too, an event is held in which the player's team has scores;
		/// with "--team" too, the player is the master of the seed's team Eagles, whose team event is
		/// going on; with "--veteran" in place of "--player", that player has rare items too; with "--nightmare"
		/// too, a nightmare event is held and the device keeps a nightmare stage unfinished.
		/// </summary>
		public static void Main(string[] args)
		{
			var server = new StandInServer();
			server.Start();
			Environment.SetEnvironmentVariable("EAGLE_API_URL", server.BaseUrl);
			bool veteran = Array.IndexOf(args, "--veteran") >= 0;
			if (veteran || Array.IndexOf(args, "--player") >= 0)
			{
				Players.Add(server.State, "device/player", (int)TutorialStepID.GolfPlayTips);
				if (veteran) Players.AddVeteranStock(server.State, "device/player");
				PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
				if (Array.IndexOf(args, "--event") >= 0) EventScenes.HoldEvent(server.State);
				if (Array.IndexOf(args, "--team") >= 0) TeamScenes.MasterOfEagles(server.State);
				if (Array.IndexOf(args, "--nightmare") >= 0)
				{
					Players.HoldNightmareEvent(server.State);
					Players.LeaveNightmareUnfinished(server.State);
				}
			}
			Console.WriteLine("Server stand-in at " + server.BaseUrl);
			Console.WriteLine(Help);
			EngineHost.SceneLoaded = SceneMap.Load;
			PlayMakerFSM.LoadGraph = TutorialGraph.Load;
			Application.LoadLevel("Title");
			Wait(3);
			string line;
			while ((line = Console.ReadLine()) != null && Run(line))
			{
			}
			server.Stop();
		}

		static bool Run(string line)
		{
			var words = new List<string>();
			foreach (Match m in Regex.Matches(line, "\"([^\"]*)\"|(\\S+)"))
			{
				words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
			}
			if (words.Count == 0) return true;
			GameObject target = words.Count > 1 ? Find(words[1]) : null;
			switch (words[0])
			{
			case "quit":
				return false;
			case "tree":
				Console.Write(UiTree.Dump());
				return true;
			case "back":
				// The Android back key.
				EngineHost.PressKey(KeyCode.Escape);
				Wait(1);
				return true;
			case "wait":
				Wait(float.Parse(words[1]));
				return true;
			case "tap":
				if (target == null) break;
				// The click NGUI delivers, or the message that the scene's button would send.
				target.SendMessage(words.Count > 2 ? words[2] : "OnClick", SendMessageOptions.DontRequireReceiver);
				Wait(1);
				return true;
			case "press":
				if (target == null) break;
				// A finger held on the object for the seconds, then lifted.
				target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				Wait(words.Count > 2 ? float.Parse(words[2]) : 0f);
				target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				Wait(1);
				return true;
			case "drag":
				if (target == null || words.Count < 3) break;
				// A finger pressed on the object, moved by dx, dy pixels over ten frames, then lifted.
				var step = new Vector2(float.Parse(words[2]) / 10f, words.Count > 3 ? float.Parse(words[3]) / 10f : 0f);
				target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				for (int i = 0; i < 10; i++)
				{
					target.SendMessage("OnDrag", step, SendMessageOptions.DontRequireReceiver);
					EngineHost.Step();
				}
				target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				// What the lift starts (a panel springing to a child) takes a while.
				Wait(2);
				return true;
			case "type":
				if (target == null || words.Count < 3) break;
				target.GetComponent<UIInput>().text = words[2];
				// The finger goes elsewhere: the input loses the focus.
				target.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
				return true;
			case "slide":
				if (target == null || words.Count < 3) break;
				// A finger drags the slider's thumb to the value, from 0 to 1.
				target.GetComponent<UISlider>().sliderValue = float.Parse(words[2]);
				Wait(1);
				return true;
			}
			Console.WriteLine(target == null && words.Count > 1 ? "no active object at " + words[1] : Help);
			return true;
		}

		/// <summary>GameObject.Find, where a name below the root may end in [n]: the n-th active child of that name, from 1.</summary>
		static GameObject Find(string path)
		{
			if (!path.Contains("[")) return GameObject.Find(path);
			string[] parts = path.Split('/');
			GameObject found = GameObject.Find(parts[0]);
			for (int i = 1; i < parts.Length && found != null; i++)
			{
				Match m = Regex.Match(parts[i], "^(.*)\\[(\\d+)\\]$");
				string name = m.Success ? m.Groups[1].Value : parts[i];
				int n = m.Success ? int.Parse(m.Groups[2].Value) : 1;
				Transform parent = found.transform;
				found = null;
				foreach (Transform child in parent)
				{
					if (child.name == name && child.gameObject.activeInHierarchy && --n == 0)
					{
						found = child.gameObject;
						break;
					}
				}
			}
			return found;
		}

		static void Wait(float seconds)
		{
			float end = Time.time + seconds;
			EngineHost.RunUntil(() => Time.time >= end, int.MaxValue);
		}
	}
}
