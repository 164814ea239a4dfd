// Stand-in for Unity's MonoBehaviour: coroutines, Invoke and the script messages found by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started, m_live;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return new Coroutine(this, routine, null, false);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			Coroutine c = StartCoroutine(routine);
			if (c != null) c.m_method = methodName;
			return c;
		}

		public void StopCoroutine(string methodName) { Stop(c => !c.m_invoke && c.m_method == methodName); }
		public void StopCoroutine(IEnumerator routine) { Stop(c => !c.m_invoke && c.m_routine == routine); }
		public void StopCoroutine(Coroutine routine) { Stop(c => c == routine); }
		public void StopAllCoroutines() { Stop(c => !c.m_invoke); }

		internal void Stop(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in EngineHost.s_coroutines.ToArray())
				if (c.m_owner == this && match(c)) c.Finish();
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			new Coroutine(this, InvokeRoutine(methodName, time, repeatRate), methodName, true);
		}

		IEnumerator InvokeRoutine(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Messages.Call(this, methodName);
				if (repeatRate < 0f) yield break;
				yield return new WaitForSeconds(repeatRate);
			}
		}

		public void CancelInvoke() { Stop(c => c.m_invoke); }
		public void CancelInvoke(string methodName) { Stop(c => c.m_invoke && c.m_method == methodName); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	// A running routine: a stack of nested enumerators and what the top one waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_method;
		internal bool m_invoke, m_done;
		Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		object m_wait;
		int m_waitFrame;
		float m_waitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method, bool invoke)
		{
			m_owner = owner;
			m_routine = routine;
			m_method = method;
			m_invoke = invoke;
			m_stack.Push(routine);
			EngineHost.s_coroutines.Add(this);
			Advance();
		}

		internal bool Ready(bool endOfFrame)
		{
			if (m_wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount <= m_waitFrame) return false;
			if (m_wait is WaitForSeconds) return Time.time >= m_waitUntil - 1E-04f;
			if (m_wait is Coroutine) return ((Coroutine)m_wait).m_done;
			if (m_wait is WWW) return ((WWW)m_wait).isDone;
			return true;
		}

		internal void Advance()
		{
			while (!m_done && m_stack.Count > 0)
			{
				IEnumerator top = m_stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish();
					return;
				}
				if (m_done) return;
				if (!more)
				{
					m_stack.Pop();
					if (m_stack.Count == 0) ResumeWaiting();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					m_stack.Push((IEnumerator)current);
					continue;
				}
				m_wait = current;
				m_waitFrame = Time.frameCount;
				if (current is WaitForSeconds) m_waitUntil = Time.time + ((WaitForSeconds)current).m_seconds;
				return;
			}
			Finish();
		}

		// Routines that yielded this one go on in the frame it ends, as in Unity.
		void ResumeWaiting()
		{
			Finish();
			foreach (Coroutine c in EngineHost.s_coroutines.ToArray())
				if (c.m_wait == this && !c.m_done && Time.frameCount > c.m_waitFrame) c.Advance();
		}

		internal void Finish()
		{
			m_done = true;
			EngineHost.s_coroutines.Remove(this);
		}
	}

	// Finds and calls script methods by name (magic methods and messages), private ones included.
	static class Messages
	{
		static Dictionary<string, MethodInfo[]> s_methods = new Dictionary<string, MethodInfo[]>();

		static MethodInfo[] Named(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo[] found;
			if (s_methods.TryGetValue(key, out found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
			found = list.ToArray();
			s_methods[key] = found;
			return found;
		}

		// The method that takes the value if there is one, else one without parameters, else one with a parameter.
		internal static MethodInfo Find(Type type, string name, object value)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in Named(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; }
				else if (one == null && (value == null ? !ps[0].ParameterType.IsValueType || ps[0].HasDefaultValue : ps[0].ParameterType.IsInstanceOfType(value))) one = m;
			}
			if (value != null && one != null) return one;
			return none ?? one;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed) continue;
				MethodInfo m = Find(mb.GetType(), name, value);
				if (m == null) continue;
				received = true;
				Invoke(mb, m, value);
			}
			return received;
		}

		internal static void Check(bool received, string name, SendMessageOptions options)
		{
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, null);
			// A method that is missing, or that needs an argument, is skipped here without any
			// message, whereas Unity's Invoke logs an error saying the method couldn't be called.
			if (m != null && m.GetParameters().Length == 0) Invoke(mb, m, null);
		}

		internal static void Invoke(MonoBehaviour mb, MethodInfo m, object value)
		{
			object result;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object arg = value ?? (ps.Length == 1 && ps[0].HasDefaultValue ? ps[0].DefaultValue : null);
				result = m.Invoke(mb, ps.Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return;
			}
			if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
		}
	}
}
