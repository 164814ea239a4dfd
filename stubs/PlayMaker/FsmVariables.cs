// Stand-in for PlayMaker's FSM variables: named values that actions and scripts read and write.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class NamedVariable
	{
		public string Name;
		public bool UseVariable;

		// Set to use a variable but bound to none: the action leaves the value alone.
		public bool IsNone { get { return UseVariable && string.IsNullOrEmpty(Name); } }
	}

	public class FsmVar<T> : NamedVariable
	{
		public T Value;
	}

	public class FsmString : FsmVar<string> { }
	public class FsmInt : FsmVar<int> { }
	public class FsmVector3 : FsmVar<Vector3> { }
	public class FsmGameObject : FsmVar<GameObject> { }
	public class FsmObject : FsmVar<UnityEngine.Object> { }

	public class FsmBool : FsmVar<bool>
	{
		public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
	}

	// The game object an action works on: the one given, else the FSM's owner.
	public class FsmOwnerDefault
	{
		public FsmGameObject GameObject;
	}

	public class FsmVariables
	{
		readonly Dictionary<(Type, string), NamedVariable> variables = new Dictionary<(Type, string), NamedVariable>();

		public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }
		public FsmString GetFsmString(string name) { return Get<FsmString>(name); }
		public FsmObject GetFsmObject(string name) { return Get<FsmObject>(name); }

		// The FSM asset that declares the variables is not here: a name is declared on its first use, one list a type.
		T Get<T>(string name) where T : NamedVariable, new()
		{
			NamedVariable v;
			if (!variables.TryGetValue((typeof(T), name), out v))
			{
				v = new T { Name = name, UseVariable = true };
				variables[(typeof(T), name)] = v;
			}
			return (T)v;
		}
	}
}
