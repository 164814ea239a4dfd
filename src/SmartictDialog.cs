using System;
using Eagle.UI;

/// <summary>
/// Asks the player to register the account with Smartict, the service that carries it to another
/// device; yes opens its registration page.
/// </summary>
public static class SmartictDialog
{
	/// <summary>Set when the dialog is due at the next chance (a hole that asks for it was unlocked).</summary>
	public static bool ShouldShowSmartict;

	/// <summary>
	/// onClose runs when the dialog or the page it opened closes; clearFlag also clears
	/// ShouldShowSmartict.
	/// </summary>
	public static void ShowDialog(Action onClose, bool clearFlag)
	{
		if (clearFlag)
		{
			ShouldShowSmartict = false;
		}
		var dialog = YesNoDialogPanel.CreateDialog(UIBehaviour.Find2DUiCamera(false),
			TextManager.GetString("SMARTICT_REGISTER_DIALOG_MESSAGE"),
			TextManager.GetString("SMARTICT_REGISTER_DIALOG_TITLE"),
			YesNoDialogPanel.DIALOG_TYPE.YES_NO);
		dialog.onYesClick += () => NoticeWebPanel.OpenSmartictRegisterDialog().onClose += onClose;
		dialog.onNoClick += onClose;
	}

	/// <summary>Shows the dialog first when it is due (and clears the flag), else runs onClose at once.</summary>
	public static void CheckFlagAndShowDialog(Action onClose)
	{
		if (ShouldShowSmartict)
		{
			ShowDialog(onClose, true);
		}
		else
		{
			onClose();
		}
	}
}
