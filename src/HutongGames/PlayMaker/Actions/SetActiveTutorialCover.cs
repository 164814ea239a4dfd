/*
 * Passes enable to TutorialManager.Instance.SetActiveCover on entering; enable is false after
 * Reset and Finish is never called.
 */
namespace HutongGames.PlayMaker.Actions
{
    public class SetActiveTutorialCover : FsmStateAction
    {
        public FsmBool enable;

        public override void Reset()
        {
            enable = false;
        }

        public override void OnEnter()
        {
            TutorialManager.Instance.SetActiveCover(enable.Value);
        }
    }
}
