// Stand-in for Unity's player loop: the host's entry (frames, scene hook, reset) and the object life cycle.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		const int MaxFillDepth = 3;
		static List<GameObject> s_objects = new List<GameObject>();
		static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> s_coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		static bool s_inStep;
		static string s_pendingScene;
		static int s_suspend;

		// Called by Application.LoadLevel with the scene name, after the scene's objects are gone: the host builds the new scene.
		public static Action<string> SceneLoaded;

		// One frame: Start, Update, coroutines, Start of the scripts begun since (as Unity runs it before LateUpdate), LateUpdate, end of frame, destroys, then a scene load asked for in the frame.
		public static void Step()
		{
			s_inStep = true;
			try
			{
				Time.Advance();
				StartNew();
				Each("Update");
				RunCoroutines(false);
				StartNew();
				Each("LateUpdate");
				RunCoroutines(true);
				foreach (var entry in s_destroyQueue.ToArray())
					if (entry.Value <= Time.time + 1E-04f)
					{
						s_destroyQueue.Remove(entry);
						DestroyNow(entry.Key);
					}
			}
			finally
			{
				Input.s_pressed = null;
				s_inStep = false;
			}
			if (s_pendingScene != null)
			{
				string scene = s_pendingScene;
				s_pendingScene = null;
				LoadLevel(scene);
			}
		}

		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !done(); i++) Step();
			return done();
		}

		// Adds a component as a scene file would: its object fields filled with blank child objects before its Awake.
		public static T AddSceneComponent<T>(GameObject go) where T : Component { return (T)AddComponent(go, typeof(T), 0); }

		// For hosts: a key press (the Android back key is Escape), down during the next frame.
		public static void PressKey(KeyCode key) { Input.s_pressed = key; }

		// For tests: destroys every object (kept ones too), clears PlayerPrefs, time, the loaded level, the log callback, the scene hook and the FSM graph hook.
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && go.transform.m_parent == null) DestroyNow(go);
			s_objects.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_destroyQueue.Clear();
			s_pendingScene = null;
			SceneLoaded = null;
			global::PlayMakerFSM.LoadGraph = null;
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Application.s_loadedLevelName = "";
			Application.RegisterLogCallback(null);
			Resources.s_loaded.Clear();
		}

		static void StartNew()
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.m_live && !mb.m_started && !mb.m_destroyed)
				{
					mb.m_started = true;
					Messages.Call(mb, "Start");
				}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.m_live && mb.m_started && !mb.m_destroyed) Messages.Call(mb, message);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
				if (!c.m_done && c.Ready(endOfFrame)) c.Advance();
		}

		internal static void Register(GameObject go) { s_objects.Add(go); }

		// Scene objects: not destroyed, not under a loaded asset.
		internal static List<GameObject> LiveObjects()
		{
			return s_objects.FindAll(go => !go.m_destroyed && !go.transform.root.gameObject.m_asset);
		}

		internal static List<Object> FindLive(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		internal static Component AddComponent(GameObject go, Type type, int fillDepth)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + type);
				return null;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && go.m_components.Find(c => t.IsInstanceOfType(c)) == null) AddComponent(go, t, fillDepth);
			Component.s_pendingOwner = go;
			var added = (Component)Activator.CreateInstance(type, true);
			added.m_gameObject = go;
			go.m_components.Add(added);
			if (fillDepth >= 0)
			{
				s_suspend++;
				try { Fill(added, fillDepth); }
				finally { s_suspend--; }
			}
			if (s_suspend == 0 && go.activeInHierarchy) Activate(go);
			return added;
		}

		// Fills the serialized fields of a game component as a scene file would: blank children, empty lists, "" strings.
		static void Fill(Component target, int depth)
		{
			for (Type t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.GetValue(target) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(target, "");
					else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
					else if (depth < MaxFillDepth && (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract))
					{
						var child = new GameObject(f.Name);
						child.m_placeholder = true;
						child.transform.SetParent(target.transform, false);
						if (ft == typeof(GameObject)) f.SetValue(target, child);
						else if (ft == typeof(Transform)) f.SetValue(target, child.transform);
						else f.SetValue(target, AddComponent(child, ft, depth + 1));
					}
				}
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (go.activeInHierarchy) Activate(go);
			else Deactivate(go);
		}

		// Awake and OnEnable for the scripts of an object and its children that are active and not yet running.
		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed || !go.activeInHierarchy) continue;
				if (!mb.m_awoken)
				{
					mb.m_awoken = true;
					s_behaviours.Add(mb);
					Messages.Call(mb, "Awake");
				}
				if (mb.m_enabled && go.activeInHierarchy && !mb.m_destroyed) SetLive(mb, true);
			}
			foreach (Transform child in go.transform.m_children.ToArray())
				if (go.activeInHierarchy && child.gameObject.activeInHierarchy) Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				SetLive(mb, false);
				mb.Stop(co => !co.m_invoke);
			}
			foreach (Transform child in go.transform.m_children.ToArray()) Deactivate(child.gameObject);
		}

		internal static void SetLive(MonoBehaviour mb, bool live)
		{
			if (mb.m_live == live) return;
			mb.m_live = live;
			Messages.Call(mb, live ? "OnEnable" : "OnDisable");
		}

		internal static void QueueDestroy(Object obj, float time)
		{
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, time));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				Deactivate(go);
				var all = new List<Transform>(go.GetComponentsInChildren<Transform>(true));
				foreach (Transform t in all)
					foreach (Component c in t.gameObject.m_components.ToArray()) EndComponent(c);
				go.transform.SetParent(null, false);
				foreach (Transform t in all) t.gameObject.m_destroyed = true;
				// Taken out of the lists at once: one by one, a large tree costs the square of its size.
				s_objects.RemoveAll(o => o.m_destroyed);
				s_behaviours.RemoveAll(mb => mb.m_destroyed);
			}
			else if (component is Transform)
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (component != null)
			{
				if (component is MonoBehaviour) SetLive((MonoBehaviour)component, false);
				EndComponent(component);
				s_behaviours.Remove(component as MonoBehaviour);
				component.m_gameObject.m_components.Remove(component);
			}
			else obj.m_destroyed = true;
		}

		static void EndComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.Stop(co => true);
				if (mb.m_awoken) Messages.Call(mb, "OnDestroy");
			}
			c.m_destroyed = true;
		}

		internal static void LoadLevel(string name)
		{
			if (s_inStep)
			{
				s_pendingScene = name;
				return;
			}
			foreach (GameObject go in LiveObjects())
				if (go.transform.m_parent == null && !go.m_kept) DestroyNow(go);
			Application.s_loadedLevelName = name;
			if (SceneLoaded != null) SceneLoaded(name);
		}
	}
}
