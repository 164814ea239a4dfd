// Stand-in for PlayMaker's FsmStateAction: the base of an action, run by its Fsm.
namespace HutongGames.PlayMaker
{
	public class FsmStateAction
	{
		public Fsm Fsm { get; internal set; }
		public bool Finished { get; internal set; }

		public virtual void Reset() { }
		public virtual void OnEnter() { }
		public virtual void OnExit() { }

		// The state sends FINISHED once all its actions are done.
		public void Finish()
		{
			Finished = true;
			Fsm.ActionFinished(this);
		}
	}
}
