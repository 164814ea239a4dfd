// Stand-in for PlayMaker's PlayMakerFSM: the component that holds an Fsm on a game object.
using System;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	// Set by the host: builds the graph of an FSM as it is added, the data that the engine loads with the component.
	public static Action<PlayMakerFSM> LoadGraph;

	Fsm fsm;

	void Awake()
	{
		if (LoadGraph != null)
		{
			LoadGraph(this);
		}
	}

	public Fsm Fsm
	{
		get
		{
			if (fsm == null || fsm.Owner != this)
			{
				fsm = new Fsm(this);
			}
			return fsm;
		}
	}

	public FsmVariables FsmVariables { get { return Fsm.Variables; } }

	public void SendEvent(string eventName) { Fsm.Event(eventName); }
}
