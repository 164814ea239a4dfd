// Stand-in for Unity's AssetBundle; format: {"mainAsset": {"type": "TypeName", "fields": {...}}, "assets": {"name": {"type": ..., "fields": {...}}}}, a GameObject with "components".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		Dictionary<string, Object> m_assets = new Dictionary<string, Object>();

		public Object mainAsset { get; private set; }

		public Object Load(string name) { return Load(name, typeof(Object)); }

		public Object Load(string name, Type type)
		{
			Object asset;
			return m_assets.TryGetValue(name, out asset) && type.IsInstanceOfType(asset) ? asset : null;
		}

		public Object[] LoadAll() { return new List<Object>(m_assets.Values).ToArray(); }

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				foreach (Object asset in m_assets.Values) asset.m_destroyed = true;
			m_assets.Clear();
			m_destroyed = true;
		}

		internal static AssetBundle FromJson(byte[] json)
		{
			var bundle = new AssetBundle();
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					JsonElement e;
					if (doc.RootElement.TryGetProperty("mainAsset", out e)) bundle.mainAsset = (Object)Build(e, "mainAsset");
					if (doc.RootElement.TryGetProperty("assets", out e))
						foreach (JsonProperty p in e.EnumerateObject()) bundle.m_assets[p.Name] = (Object)Build(p.Value, p.Name);
				}
			}
			catch (Exception ex)
			{
				Debug.LogError("AssetBundle could not be read: " + ex.Message);
				return null;
			}
			return bundle;
		}

		static object Build(JsonElement spec, string name)
		{
			Type type = FindType(spec.GetProperty("type").GetString());
			JsonElement fields;
			if (type == typeof(GameObject))
			{
				var go = new GameObject(name);
				go.m_asset = true;
				// A prefab loaded from a Unity bundle carries every component it was built with.
				// Here only the scripts named under "components" are filled in, and the
				// placeholder flag makes GetComponent add any other MonoBehaviour when it is first
				// asked for.
				go.m_placeholder = true;
				// A prefab's scripts with the fields it sets on them: {"components": {"TypeName": {...}}}.
				if (spec.TryGetProperty("components", out fields))
					foreach (JsonProperty c in fields.EnumerateObject()) Populate(go.GetComponent(FindType(c.Name)), c.Value);
				return go;
			}
			object built = New(type, spec.TryGetProperty("fields", out fields) ? fields : default(JsonElement));
			if (built is Object && string.IsNullOrEmpty(((Object)built).name)) ((Object)built).name = name;
			return built;
		}

		internal static Type FindType(string name)
		{
			Type byName = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.IsDynamic) continue;
				Type t = a.GetType(name);
				if (t != null) return t;
				if (byName == null)
					foreach (Type e in a.GetExportedTypes())
						if (e.Name == name) { byName = e; break; }
			}
			if (byName == null) throw new Exception("no type " + name);
			return byName;
		}

		static object New(Type type, JsonElement fields)
		{
			object o = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
			if (o is Object && ((Object)o).m_instanceID == 0) ((Object)o).m_instanceID = Object.NextID();
			Populate(o, fields);
			return o;
		}

		// Sets an object's fields from the "fields" of an asset entry (the same format as above).
		internal static void Populate(object o, byte[] entry)
		{
			using (JsonDocument doc = JsonDocument.Parse(entry))
			{
				JsonElement fields;
				if (doc.RootElement.TryGetProperty("fields", out fields)) Populate(o, fields);
			}
		}

		static void Populate(object o, JsonElement fields)
		{
			if (fields.ValueKind != JsonValueKind.Object) return;
			Type type = o.GetType();
			foreach (JsonProperty p in fields.EnumerateObject())
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo f = null;
				PropertyInfo pi = null;
				for (Type t = type; t != null && f == null && pi == null; t = t.BaseType)
				{
					f = t.GetField(p.Name, flags | BindingFlags.DeclaredOnly);
					pi = f == null ? t.GetProperty(p.Name, flags | BindingFlags.DeclaredOnly) : null;
				}
				if (f != null) f.SetValue(o, Convert(p.Value, f.FieldType));
				else if (pi != null && pi.CanWrite) pi.SetValue(o, Convert(p.Value, pi.PropertyType));
			}
		}

		internal static object Convert(JsonElement v, Type type)
		{
			if (v.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt64());
			if (type == typeof(bool)) return v.GetBoolean();
			if (type.IsPrimitive || type == typeof(decimal))
				return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), System.Globalization.CultureInfo.InvariantCulture) : v.GetDouble(), type);
			if (type.IsArray)
			{
				var a = Array.CreateInstance(type.GetElementType(), v.GetArrayLength());
				int i = 0;
				foreach (JsonElement e in v.EnumerateArray()) a.SetValue(Convert(e, type.GetElementType()), i++);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement e in v.EnumerateArray()) list.Add(Convert(e, type.GetGenericArguments()[0]));
				return list;
			}
			return New(type, v);
		}
	}
}
