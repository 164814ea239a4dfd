// Stand-in for PlayMaker's PlayMakerFSM: the component that holds an Fsm on a game object.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	Fsm fsm;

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
