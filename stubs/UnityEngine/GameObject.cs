// Stand-in for Unity's GameObject: components, active flags, layer, messages and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		internal bool m_kept;
		internal bool m_asset;
		internal bool m_placeholder;
		Transform m_transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Component.s_pendingOwner = this;
			m_transform = new Transform();
			m_components.Add(m_transform);
			EngineHost.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Unity refuses a layer outside 0 to 31 and logs an error; this stub stores any int as
		/// given.
		/// </summary>
		public int layer { get; set; }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!m_active) return false;
				Transform p = m_transform.m_parent;
				return p == null ? !m_asset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			bool was = activeInHierarchy;
			m_active = value;
			if (activeInHierarchy != was) EngineHost.ActiveChanged(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) { return EngineHost.AddComponent(this, componentType, -1); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			// Unlike Unity, whose GetComponent returns null when the object has no such component,
			// a placeholder (a prefab read from a bundle) gets a concrete MonoBehaviour of the
			// asked type added and returned on the first request.
			if (m_placeholder && typeof(MonoBehaviour).IsAssignableFrom(type) && !type.IsAbstract)
				return EngineHost.AddComponent(this, type, 0);
			return null;
		}

		public T[] GetComponents<T>() { return Collect<T>(false, false, false).ToArray(); }

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }

		internal Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> all = Collect(type, true, includeInactive, true);
			return all.Count > 0 ? all[0] : GetComponent(type);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive, false).ToArray(); }

		List<T> Collect<T>(bool children, bool includeInactive, bool first)
		{
			return Collect(typeof(T), children, includeInactive, first).ConvertAll(c => (T)(object)c);
		}

		List<Component> Collect(Type type, bool children, bool includeInactive, bool first)
		{
			var result = new List<Component>();
			Collect(this, type, children, includeInactive, first, result);
			return result;
		}

		static void Collect(GameObject go, Type type, bool children, bool includeInactive, bool first, List<Component> result)
		{
			if (children && !includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_components)
			{
				if (!type.IsInstanceOfType(c) || c.m_destroyed) continue;
				result.Add(c);
				if (first) return;
			}
			if (!children) return;
			foreach (Transform child in go.m_transform.m_children)
			{
				Collect(child.gameObject, type, true, includeInactive, first, result);
				if (first && result.Count > 0) return;
			}
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Messages.Send(this, methodName, value);
			Messages.Check(received, methodName, options);
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null); }

		public void SendMessageUpwards(string methodName, object value)
		{
			bool received = false;
			for (Transform t = m_transform; t != null; t = t.m_parent)
				received |= Messages.Send(t.gameObject, methodName, value);
			Messages.Check(received, methodName, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			bool received = false;
			foreach (Transform t in GetComponentsInChildren<Transform>())
				received |= Messages.Send(t.gameObject, methodName, parameter);
			Messages.Check(received, methodName, SendMessageOptions.RequireReceiver);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in EngineHost.LiveObjects())
					if (go.m_transform.m_parent == null && go.name == rootName && go.activeInHierarchy)
					{
						Transform t = slash < 0 ? go.m_transform : go.m_transform.Find(path.Substring(slash + 1));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject go in EngineHost.LiveObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
