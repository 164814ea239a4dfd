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

		// A state whose action is done sends FINISHED.
		public void Finish()
		{
			Finished = true;
			Fsm.Event(FsmEvent.Finished);
		}
	}
}
