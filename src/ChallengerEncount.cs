using System;

/// <summary>
/// Challenger encounters, checked at login and at home.
/// </summary>
public class ChallengerEncount
{
	public enum EncountCheckType
	{
		Login,
		Home,
	}

	static ChallengerEncount instance = new ChallengerEncount();

	public static ChallengerEncount Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// The encounter itself (its battle, dialog and reservation) comes with the main menu; until
	/// then no challenger appears.
	/// </summary>
	public void CheckEncount(EncountCheckType type, Action onEncount = null)
	{
	}

	/// <summary>
	/// How long a challenger taken on waits for the player.
	/// </summary>
	static readonly TimeSpan reserveTime = TimeSpan.FromHours(1);

	DateTime? reservedAt;

	/// <summary>Raised when the player takes on a challenger.</summary>
	public event Action onReserve;

	public bool IsReserve()
	{
		return reservedAt != null;
	}

	/// <summary>
	/// Lets a challenger go that has waited longer than it waits.
	/// </summary>
	public void CheckTimeOut()
	{
		if (reservedAt != null && DateTime.Now - reservedAt.Value > reserveTime)
		{
			reservedAt = null;
		}
	}

	/// <summary>
	/// Asks whether to take on the challenger; yes keeps it waiting for the player.
	/// </summary>
	public void ShowEncountDialog()
	{
		var dialog = YesNoDialogPanel.CreateDialog(Eagle.UI.UIBehaviour.Find2DUiCamera(false),
			TextManager.GetString("ENCOUNT_DIALOG_MESSAGE"),
			TextManager.GetString("ENCOUNT_DIALOG_TITLE"),
			YesNoDialogPanel.DIALOG_TYPE.YES_NO);
		dialog.onYesClick += () =>
		{
			reservedAt = DateTime.Now;
			if (onReserve != null)
			{
				onReserve();
			}
		};
	}
}
