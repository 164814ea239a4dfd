// Stand-in for the Google AdWords conversion plugin: reports are only logged, and none while disabled.
using UnityEngine;

public static class GoogleAdWords
{
	public static bool IsDisable;

	public static void ConversionInstall() { Report("conversion install"); }

	public static void RemarketingTapToStart() { Report("remarketing tap to start"); }

	static void Report(string what)
	{
		if (!IsDisable)
		{
			Debug.Log("GoogleAdWords: " + what);
		}
	}
}
