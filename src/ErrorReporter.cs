/*
 * Captures Unity log output outside the editor, drops messages that contain known noise strings,
 * and forwards errors, exceptions and warnings to the game server and to analytics. Server reports
 * share a static timestamp as a throttle. Exceptions also switch to the "Error" scene. Capture
 * starts in Awake, so a reporter must exist, for example through Instance, before anything is
 * reported.
 */
using UnityEngine;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using System;
using System.Collections.Generic;

public class ErrorReporter : MonoBehaviour {
	
	/// <summary>
	/// lastErrorSent is static, so the throttle spans all instances: at most one report per 5
	/// seconds of realtime since startup. It starts with none sent, so the first report goes at once.
	/// </summary>
	readonly float minTimeBetweenErrorReports = 5.0f;
	static float lastErrorSent = float.MinValue;
	
	/// <summary>
	/// Matched as substrings of the message only, not the stack trace; a match drops the entry
	/// entirely, including the analytics report and scene change.
	/// </summary>
	readonly List<string> suppressErrorMessages = new List<string>(){
		"RpcException 0 -",
		"RpcException 1 -",
		"メンテナンス中",
		"Closing file",
		"eglMakeCurrent(s_EGLDisplay, EGL_NO_SURFACE, EGL_NO_SURFACE, EGL_NO_CONTEXT): EGL_BAD_DISPLAY",
		"An invalid object handle was used.",
		"Stale touch detected!",
		"Web page load failed"
	};
	
	void Awake()
	{
		if(!Application.isEditor) {
			// The legacy RegisterLogCallback holds a single handler, so registering here replaces
			// any earlier one.
			Application.RegisterLogCallback(CaptureLog);
		}
	}
	
	void SendDebugToServer(string debugText, int characterId, float clientTime, string errorType)
	{
		// If the last report went at 10.0 s, a log at 13.2 s is dropped and one at 15.0 s is sent.
		if(clientTime < lastErrorSent + minTimeBetweenErrorReports) {
			return;
		}
		
		try {
			// The timestamp is updated before the request, so a failed attempt still starts a new
			// 5-second wait.
			lastErrorSent = clientTime;
			
			WebAPIManager wam = WebAPIManager.GetInstance();
			WebAPI api = wam.WebAPI;
			
			string platform = "Unknown";
			
			// Any other platform, desktop included, is reported as "Unknown"; the client string
			// has the form "platform/version".
			if(Application.platform == RuntimePlatform.IPhonePlayer) {
				platform = "iOS";
			}
			if(Application.platform == RuntimePlatform.Android) {
				platform = "Android";
			}
			
			Task t = api.Interface.ErrorReportAsync(debugText, string.Format("{0}/{1}", platform, VersionLabel.version), characterId, clientTime, errorType).OnComplete((t2) => {
				
			});
			
			api.StartTask(t, null, true);
		}
		catch(Exception) {
			// failures while reporting are ignored
		}
	}
	
	void CaptureLog(string condition, string stacktrace, LogType type)
	{
		
		int characterId = 0;
		// Realtime since startup ignores Time.timeScale, so the throttle keeps running while the
		// game is paused.
		float clientTime = Time.realtimeSinceStartup;
		string errorType = type.ToString();
		string error = string.Empty;
		
		#region Suppress error messages
		foreach(string suppressedMessage in suppressErrorMessages) {
			if(condition.Contains(suppressedMessage)) {
				return;
			}
		}
		#endregion
		
		if(WebAPIManager.GetInstance().IsLoggedIn()) {
			// characterId stays 0 when no one is logged in.
			characterId = WebAPIManager.GetInstance().CharacterInfo.Id;
		}
		
		error = condition + "\r\n" + stacktrace;
		
		// Plain logs and asserts are ignored.
		if(type == LogType.Exception || type == LogType.Error || type == LogType.Warning) {
			SendDebugToServer(error, characterId, clientTime, errorType);
			
			// Send exceptions to Google Analytics
			GoogleAnalytics.Instance.TrackException(type == LogType.Exception, condition);
			
			if(!Application.isEditor && type == LogType.Exception) {
				// Only exceptions change the scene; errors and warnings are only reported.
				TryRecoveringFromError();
			}
		}
	}
	
	void TryRecoveringFromError()
	{
		// Loading by name needs the "Error" scene to be in the build settings.
		Application.LoadLevel("Error");
	}
	
	public static ErrorReporter Instance()
	{
		// FindObjectOfType skips inactive objects, so an inactive reporter leads to a new one
		// being created.
		var instance = FindObjectOfType(typeof(ErrorReporter)) as ErrorReporter;
		if (instance == null) {
			var go = new GameObject("ErrorReporter");
			go.SetActive(true);
			// Keeps the reporter alive through the "Error" scene load it triggers.
			DontDestroyOnLoad(go);
			instance = go.AddComponent<ErrorReporter>();
		}
		return instance;
	}
}
