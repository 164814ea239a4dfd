using System;
using UnityEngine;

/// <summary>
/// Asks the player, after a download stalled, to retry it or to go back to the title. Until a
/// dialog is set in Show, the download is retried at once.
/// </summary>
public class RetryOrTitleDialog
{
	public static Action<RetryOrTitleDialog> Show;

	Action onTitle;

	public bool IsOpen { get; private set; }

	public void Open(Action onTitle)
	{
		this.onTitle = onTitle;
		IsOpen = true;
		if (Show != null)
		{
			Show(this);
		}
		else
		{
			Retry();
		}
	}

	public void Retry()
	{
		IsOpen = false;
	}

	public void BackToTitle()
	{
		IsOpen = false;
		onTitle();
		Application.LoadLevel("Title");
	}
}
