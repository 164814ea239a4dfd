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

		public void Finish()
		{
			Finished = true;
		}
	}
}
