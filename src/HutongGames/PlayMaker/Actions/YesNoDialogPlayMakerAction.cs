/*
 * Creates a YesNoDialogPanel on the 2D UI camera and finishes at once. The yes and no callbacks
 * forward the click to the receiver by SendMessage, as "OnYesButtonClick" or "OnNoButtonClick",
 * passing the dialog's GameObject. OnExit destroys the dialog.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class YesNoDialogPlayMakerAction : FsmStateAction
    {
        private const string basePath = "UIs/Shareds/";

        [RequiredField]
        public FsmOwnerDefault eventReceiver;
        
        public YesNoDialogPanel.DIALOG_TYPE dialogType;
        public FsmString title;
        public FsmString message;
        public FsmVector3 position;

        private YesNoDialogPanel yesNoDialog;
        
        public override void Reset()
        {
            eventReceiver = null;
            // A variable with no name is unset (IsNone), so by default the dialog keeps the
            // position CreateDialog gives it.
            position = new FsmVector3() { UseVariable = true };
        }

        public override void OnEnter()
        {
            OpenDialog();
            Finish();
        }

        public override void OnExit()
        {
            if (yesNoDialog == null)
            {
                return;
            }

            // The field is not cleared, so it keeps the destroyed dialog after exit.
            NGUITools.Destroy(yesNoDialog.gameObject);
        }

        public void OpenDialog()
        {
            yesNoDialog = YesNoDialogPanel.CreateDialog(Eagle.UI.UIBehaviour.Find2DUiCamera(false), message.Value, title.Value, dialogType);
            // Handlers are added on each OpenDialog call to the new dialog, so each dialog gets
            // one yes and one no handler.
            yesNoDialog.onYesClick += yesAction;
            yesNoDialog.onNoClick += noAction;

            if (position.IsNone == false)
            {
                yesNoDialog.transform.localPosition = position.Value;
            }
        }

        private void yesAction()
        {
            // The receiver is resolved at click time, not when the dialog opens.
            GameObject receiver = Fsm.GetOwnerDefaultTarget(eventReceiver);
            receiver.SendMessage("OnYesButtonClick", yesNoDialog.gameObject);
        }

        private void noAction()
        {
            GameObject receiver = Fsm.GetOwnerDefaultTarget(eventReceiver);
            receiver.SendMessage("OnNoButtonClick", yesNoDialog.gameObject);
        }
    }
}
