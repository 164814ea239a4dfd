// Stand-in for PlayMaker's Fsm: its owner, variables, states with their actions and transitions, and the events sent to it.
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmEvent
	{
		public readonly string Name;

		public FsmEvent(string name) { Name = name; }
	}

	// A state: its actions, entered in turn, and the state that each event it listens to leads to.
	public class FsmState
	{
		public readonly FsmStateAction[] Actions;
		public readonly Dictionary<string, FsmState> Transitions = new Dictionary<string, FsmState>();

		public FsmState(params FsmStateAction[] actions)
		{
			Actions = actions;
		}
	}

	public class Fsm
	{
		public readonly MonoBehaviour Owner;
		public readonly FsmVariables Variables = new FsmVariables();

		public FsmState ActiveState { get; private set; }
		public FsmEvent LastEvent { get; private set; }

		public Fsm(MonoBehaviour owner) { Owner = owner; }

		// A null event (an action's event left unset) sends nothing; an event that the active state has a transition on leads to its state.
		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent == null)
			{
				return;
			}
			LastEvent = fsmEvent;
			Debug.Log("FSM " + Owner.name + ": event " + fsmEvent.Name);
			FsmState next;
			if (ActiveState != null && ActiveState.Transitions.TryGetValue(fsmEvent.Name, out next))
			{
				Enter(next);
			}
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

		// Enters the state, the state left before exited first: its actions are entered in turn.
		public void Enter(FsmState state)
		{
			Exit();
			ActiveState = state;
			foreach (FsmStateAction action in state.Actions)
			{
				action.Fsm = this;
				action.Finished = false;
			}
			foreach (FsmStateAction action in state.Actions)
			{
				action.OnEnter();
			}
		}

		// Runs an action as a state of its own is entered.
		public void Enter(FsmStateAction action) { Enter(new FsmState(action)); }

		public void Exit()
		{
			FsmState state = ActiveState;
			ActiveState = null;
			if (state == null)
			{
				return;
			}
			foreach (FsmStateAction action in state.Actions)
			{
				action.OnExit();
			}
		}
	}
}
