/*
 * Opens a TutorialWindow with a message key, an event receiver and a button flag, optionally moves
 * it, and finishes at once. The window is kept in a field and closed on exit.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class TutorialWindowPlayMakerAction : FsmStateAction
    {
        [RequiredField]
        public FsmString messageKey;
        public FsmVector3 position;
        
        [RequiredField]
        public FsmBool isButton;

        [RequiredField]
        [Tooltip("The GameObject to receive events")]
        public FsmOwnerDefault eventReceiver;

        /// <summary>
        /// The one window this action opened; CloseWindow sets it to null, so calling close again
        /// does nothing.
        /// </summary>
        private TutorialWindow window;

        public override void Reset()
        {
            // Reset closes an open window instead of clearing the fields.
            CloseWindow();
        }

        public override void OnEnter()
        {
            DoAddTutorialWindow();
            // Finishing does not close the window; it stays open until OnExit.
            Finish();
        }

        public override void OnExit()
        {
            CloseWindow();
        }

        private void CloseWindow()
        {
            if (window != null)
            {
                window.Close();
                window = null;
            }
        }

        private void DoAddTutorialWindow()
        {
            GameObject receiver = Fsm.GetOwnerDefaultTarget(eventReceiver);
            
            window = TutorialWindow.Open(messageKey.Value, receiver, isButton.Value);
            
            // A null window is only logged, and no position is set.
            if (window == null)
            {
                Debug.Log("Could not add Tutorial Window");
                return;
            }

            // Applied after Open, so it overrides wherever Open placed the window.
            if (position.IsNone == false)
            {
                window.transform.localPosition = position.Value;
            }
        }
    }
}
