using System;
using System.Collections;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using UnityConstants;
using UnityEngine;

/// <summary>
/// Runs the API's tasks and handles their failures: the error is logged and shown, and once it is
/// closed the caller's retry runs, or the player is sent to the scene the error names.
/// </summary>
public class WebAPI
{
	/// <summary>Retries in a row that a caller without retryForever gets.</summary>
	public const int MaxRetryCount = 3;

	readonly MonoBehaviour runner;
	int runningTasks;
	// The failures of the call whose retry is running: the task that the retry starts counts on from them.
	int failures;

	public APIInterface Interface { get; private set; }

	/// <summary>Set once the masters have been fetched.</summary>
	public bool AutoUpdateMaster { get; set; }

	/// <summary>Raised when an error has sent the player back to the title or to its scene.</summary>
	public event Action OnErrorHandlerFinished;

	public WebAPI(MonoBehaviour runner, APIInterface api)
	{
		this.runner = runner;
		Interface = api;
	}

	public bool HasRunningTask()
	{
		return runningTasks > 0;
	}

	/// <summary>Starts the task; on a failure the retry (may be null) runs, at most MaxRetryCount times in a row unless retryForever.</summary>
	public void StartTask(Task task, Action retry, bool retryForever = false)
	{
		runner.StartCoroutine(Run(task, retry, retryForever, failures));
	}

	IEnumerator Run(Task task, Action retry, bool retryForever, int failed)
	{
		runningTasks++;
		try
		{
			while (task.Step())
			{
				yield return null;
			}
		}
		finally
		{
			runningTasks--;
		}
		if (!task.IsFaulted)
		{
			yield break;
		}
		var error = task.Exception as RpcException;
		if (error == null)
		{
			Debug.LogException(task.Exception);
			yield break;
		}
		Debug.LogWarning(string.Format("RpcException {0} - {1}", error.Code, error.Message));
		// The error is shown until the player closes it; with no UI camera it is only logged.
		var camera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("2D UI"));
		if (camera != null)
		{
			var dialog = NGUITools.AddChild(camera.gameObject, Resources.Load("UIs/Shareds/Close Dialog UI") as GameObject).GetComponentInChildren<CloseDialog>();
			dialog.Message = error.Message;
			dialog.EnableLeftButton(false);
			dialog.EnableRightButton(false);
			while (dialog != null)
			{
				yield return null;
			}
		}
		HandleError(error, retry, retryForever, failed);
	}

	void HandleError(RpcException error, Action retry, bool retryForever, int failed)
	{
		if (error.ErrorType == API.RESTART || !string.IsNullOrEmpty(error.TargetScene))
		{
			// Raised first: a scene that stays handles the error itself (the title logs in again);
			// a scene that is loaded starts over on its own.
			if (OnErrorHandlerFinished != null)
			{
				OnErrorHandlerFinished();
			}
			string scene = string.IsNullOrEmpty(error.TargetScene) ? Scenes.Title : error.TargetScene;
			if (Application.loadedLevelName != scene)
			{
				Application.LoadLevel(scene);
			}
		}
		else if (retry != null && (retryForever || failed < MaxRetryCount))
		{
			failures = failed + 1;
			retry();
			failures = 0;
		}
	}
}
