using System;
using Eagle;
using Eagle.UI;

/// <summary>
/// Asks the player, after a download stalled, to retry it or to go back to the title; open until
/// one is chosen.
/// </summary>
public class RetryOrTitleDialog
{
	public bool IsOpen { get; private set; }

	public void Open(Action onTitle)
	{
		IsOpen = true;
		var dialog = YesNoDialogPanel.CreateDialog(UIBehaviour.Find2DUiCamera(false), TextManager.GetString("DOWNLOAD_TIMEOUT_DIALOG_MESSAGE"), TextManager.GetString("DOWNLOAD_TIMEOUT_DIALOG_TITLE"), YesNoDialogPanel.DIALOG_TYPE.YES_NO);
		dialog.RightButtonText = TextManager.GetString("DOWNLOAD_TIMEOUT_DIALOG_RETRY");
		dialog.LeftButtonText = TextManager.GetString("DOWNLOAD_TIMEOUT_DIALOG_TITLE_BUTTON");
		dialog.onYesClick += () => IsOpen = false;
		dialog.onNoClick += () =>
		{
			IsOpen = false;
			onTitle();
			SceneSelector.LoadTitle();
		};
	}
}
