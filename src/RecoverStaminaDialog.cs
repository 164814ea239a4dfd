using System;
using Eagle.UI;

/// <summary>
/// Tells the player that the stamina a play costs is short.
/// </summary>
public static class RecoverStaminaDialog
{
	public static void Open(int necessaryStamina, Action onClose = null)
	{
		var dialog = YesNoDialogPanel.CreateDialog(UIBehaviour.Find2DUiCamera(), TextManager.Format("RECOVER_STAMINA_DIALOG_MESSAGE", necessaryStamina), TextManager.GetString("RECOVER_STAMINA_DIALOG_TITLE"), YesNoDialogPanel.DIALOG_TYPE.YES_ONLY);
		dialog.onYesClick += onClose;
	}
}
