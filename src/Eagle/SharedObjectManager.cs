using System.Collections.Generic;

namespace Eagle
{
	/// <summary>
	/// Objects handed from one scene to the next, by key. Get returns null for a key not registered.
	/// </summary>
	public static class SharedObjectManager
	{
		static Dictionary<string, object> objects = new Dictionary<string, object>();

		public static void Register(string key, object obj)
		{
			objects[key] = obj;
		}

		public static object Get(string key)
		{
			object obj;
			objects.TryGetValue(key, out obj);
			return obj;
		}

		public static void Unregister(string key)
		{
			objects.Remove(key);
		}

		/// <summary>Registers the object under its type, for Get&lt;T&gt;.</summary>
		public static void Register(object obj)
		{
			Register(obj.GetType().FullName, obj);
		}

		public static T Get<T>() where T : class
		{
			return Get(typeof(T).FullName) as T;
		}
	}
}
