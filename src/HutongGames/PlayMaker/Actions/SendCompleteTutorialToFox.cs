/*
 * Calls Fox.SendCompletedTutorial on entering the state and never calls Finish.
 */
namespace HutongGames.PlayMaker.Actions
{
    public class SendCompleteTutorialToFox : FsmStateAction
    {
        public override void OnEnter()
        {
            Fox.SendCompletedTutorial();
        }
    }
}
