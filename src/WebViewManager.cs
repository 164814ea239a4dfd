using UnityEngine;

/// <summary>
/// The web views of the game.
/// </summary>
public class WebViewManager
{
	static readonly WebViewManager instance = new WebViewManager();

	public static WebViewManager Instance
	{
		get { return instance; }
	}

	/// <summary>The web view on screen, or null.</summary>
	public UniWebView uniWebView
	{
		get { return Object.FindObjectOfType<UniWebView>(); }
	}
}
