using System;
using System.Collections;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using UnityEngine;

/// <summary>
/// Runs the API's tasks and handles their failures: the error is logged and shown, then the caller's
/// retry runs, or the player is sent to the scene the error names.
/// </summary>
public class WebAPI
{
	/// <summary>Retries in a row that a caller without retryForever gets.</summary>
	public const int MaxRetryCount = 3;

	readonly MonoBehaviour runner;
	int runningTasks;
	int failures;

	public APIInterface Interface { get; private set; }

	/// <summary>Set once the masters have been fetched.</summary>
	public bool AutoUpdateMaster { get; set; }

	/// <summary>Raised when an error has sent the player back to the title or to its scene.</summary>
	public event Action OnErrorHandlerFinished;

	/// <summary>
	/// Shows a failed call's error to the player and runs the action when it is closed. Until a
	/// dialog is set here, the error is only logged and the action runs at once.
	/// </summary>
	public Action<RpcException, Action> ShowError;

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
		runner.StartCoroutine(Run(task, retry, retryForever));
	}

	IEnumerator Run(Task task, Action retry, bool retryForever)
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
			failures = 0;
			yield break;
		}
		var error = task.Exception as RpcException;
		if (error == null)
		{
			Debug.LogException(task.Exception);
			yield break;
		}
		Debug.LogWarning(string.Format("RpcException {0} - {1}", error.Code, error.Message));
		Action next = () => HandleError(error, retry, retryForever);
		if (ShowError != null)
		{
			ShowError(error, next);
		}
		else
		{
			next();
		}
	}

	void HandleError(RpcException error, Action retry, bool retryForever)
	{
		if (error.ErrorType == API.RESTART || !string.IsNullOrEmpty(error.TargetScene))
		{
			failures = 0;
			// Raised first: a scene that stays handles the error itself (the title logs in again);
			// a scene that is loaded starts over on its own.
			if (OnErrorHandlerFinished != null)
			{
				OnErrorHandlerFinished();
			}
			string scene = string.IsNullOrEmpty(error.TargetScene) ? "Title" : error.TargetScene;
			if (Application.loadedLevelName != scene)
			{
				Application.LoadLevel(scene);
			}
		}
		else if (retry != null && (retryForever || ++failures <= MaxRetryCount))
		{
			retry();
		}
		else
		{
			failures = 0;
		}
	}
}
