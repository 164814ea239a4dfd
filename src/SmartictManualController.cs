/*
 * Shows the Smartict manual under the 2D UI camera and handles its buttons. New data marks the app
 * as having a user and sends GameStart to the Controller object; take-over hides the panels and
 * asks a yes/no question.
 */
using Eagle.UI;
using UnityEngine;

public class SmartictManualController : MonoBehaviour {
  public static SmartictManualController Show () {
    var camera = UIBehaviour.Find2DUiCamera(false);
    return UIBehaviour.LoadChildUIFromPath (camera, "UIs/SmartictUI/Smartict Manual").GetComponent<SmartictManualController>();
  }

  void OnCreateNewDataButton() {
    PlayerPrefsManager.SetBool<PlayerPrefsManager.AppKey>(PlayerPrefsManager.AppKey.ExistUser, true);
    GameObject.Find("Controller").SendMessage ("GameStart");
  }

  void OnTakeOverButton() {
    // Hides the start panel and this manual while the confirm dialog is shown; the manual is
    // destroyed on either answer. After a first take-over the start panel is hidden already.
    var startPanel = GameObject.Find("GameStart Panel");
    if (startPanel != null) startPanel.SetActive(false);
    this.gameObject.SetActive(false);

    YesNoDialogPanel dialog = YesNoDialogPanel.CreateDialog(this.transform.parent, TextManager.GetString("SMARTICT_CONFIRM_DIALOG_MESSAGE"), TextManager.GetString("SMARTICT_CONFIRM_DIALOG_TITLE"), YesNoDialogPanel.DIALOG_TYPE.YES_NO);
    dialog.RightButtonText = TextManager.GetString("SMARTICT_CONFIRM_DIALOG_YES");
    dialog.onYesClick += onYes;
    dialog.LeftButtonText = TextManager.GetString("SMARTICT_CONFIRM_DIALOG_NO");
    dialog.onNoClick += onNo;
  }

  void onYes() {
    Destroy(this.gameObject);
    NoticeWebPanel panel = NoticeWebPanel.OpenSmartictMigrationDialog();
    // Either answer destroys this manual, and closing the panel it opens calls Show again, so the
    // player comes back to a fresh manual instance.
    panel.onClose = () => {
      SmartictManualController.Show();
    };
  }

  void onNo() {
    Destroy(this.gameObject);
    NoticeWebPanel panel = NoticeWebPanel.OpenSmartictUnregisteredDialog();
    panel.onClose = () => {
      SmartictManualController.Show();
    };
  }
}
