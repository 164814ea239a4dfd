// Stand-in for the UniWebView plugin: shows no page; it keeps the URL it was asked to load, and a host raises the page's messages and close request.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public string url;

	public event Action<UniWebView, UniWebViewMessage> OnReceivedMessage;
	public event Func<UniWebView, bool> OnWebViewShouldClose;

	public void Load(string url)
	{
		this.url = url;
		Debug.Log("UniWebView: load " + url);
	}

	// A page sends a message as a link, such as "uniwebview://approve?version=2".
	public void ReceiveMessage(string rawMessage)
	{
		if (OnReceivedMessage != null)
		{
			OnReceivedMessage(this, new UniWebViewMessage(rawMessage));
		}
	}

	// The user closes the page; the web view goes unless a handler keeps it.
	public void RequestClose()
	{
		if (OnWebViewShouldClose == null || OnWebViewShouldClose(this))
		{
			Destroy(this);
		}
	}
}
