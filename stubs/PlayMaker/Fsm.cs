// Stand-in for PlayMaker's Fsm: its owner, variables, the running action and the events sent to it.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmEvent
	{
		public static readonly FsmEvent Finished = new FsmEvent("FINISHED");

		public readonly string Name;

		public FsmEvent(string name) { Name = name; }
	}

	// The states and transitions are not here: the last event sent is kept for the host to read and act on.
	public class Fsm
	{
		public readonly MonoBehaviour Owner;
		public readonly FsmVariables Variables = new FsmVariables();

		public FsmStateAction ActiveAction { get; private set; }
		public FsmEvent LastEvent { get; private set; }

		public Fsm(MonoBehaviour owner) { Owner = owner; }

		// A null event (an action's event left unset) sends nothing.
		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent == null)
			{
				return;
			}
			LastEvent = fsmEvent;
			Debug.Log("FSM " + Owner.name + ": event " + fsmEvent.Name);
		}

		public void Event(string eventName) { Event(new FsmEvent(eventName)); }

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			if (ownerDefault == null)
			{
				return null;
			}
			return ownerDefault.GameObject != null ? ownerDefault.GameObject.Value : Owner.gameObject;
		}

		public FsmObject GetFsmObject(string name) { return Variables.GetFsmObject(name); }

		// Runs an action as its state is entered; the action left before is exited first.
		public void Enter(FsmStateAction action)
		{
			Exit();
			ActiveAction = action;
			action.Fsm = this;
			action.Finished = false;
			action.OnEnter();
		}

		public void Exit()
		{
			FsmStateAction action = ActiveAction;
			ActiveAction = null;
			if (action != null)
			{
				action.OnExit();
			}
		}
	}
}
